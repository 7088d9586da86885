using net_pb;
using UnityEngine;

/// <summary>
/// One page of the pay offers: the offer's heading, picture, price and the gold it gives; a click
/// opens the offer's own window. indexNum is the page's place in the list.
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

    /// <summary>
    /// Opens the offer's own window (its items, price and buy button) at the store's price of its
    /// product, as the full-screen offer's Details does.
    /// </summary>
    public void ClickOffer()
    {
        GameObject obj = WorldUIMain.Instance.OpenWindows("Prefabs/Pay/PayPopupPayUI");
        if (obj == null)
        {
            return;
        }
        obj.GetComponent<Pay_ToPopup>().PayGetChargeActivityResp(CurPayReward, Game.PayMsg.getProductItem(CurPayReward.goodsId).GetPrice_amount_micros());
    }
}
