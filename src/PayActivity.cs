using net_pb;
using UnityEngine;

/// <summary>
/// One page of the pay offers: the offer's heading, picture, price and the gold it gives.
/// indexNum is the page's place in the list.
/// </summary>
public class PayActivity : MonoBehaviour
{
    public UILabel HeadingLab;
    public UILabel PriceLab;
    public UILabel GoldLab;
    public UITexture Picture;

    public int indexNum;
    public S2CPayReward CurPayReward;

    public void InitData(S2CPayReward reward)
    {
        CurPayReward = reward;
        HeadingLab.text = ExlDataMgr.GetTranslation(reward.heading);
        PriceLab.text = "$" + reward.pay;
        GoldLab.text = GameCoinUtil.ToQianFenHaoString(reward.getgold);
        Picture.mainTexture = GameAssetCache.LoadTexture(reward.res, false, true, true);
    }
}
