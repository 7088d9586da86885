/*
 * Fills one reward row: RewardTools supplies the icon path, loaded as the texture, plus the
 * description and count shown in the labels.
 */
using net_pb;
using UnityEngine;

public class PayRewardList : MonoBehaviour
{
    public UITexture IconSpr;
    public UILabel Goldpackage_DescLabel;
    public UILabel GoldPackage_Count;

    void Start()
    {
        
    }
    void Update()
    {

    }
	public void InitItemList(PBReward reward)
    {
        string path = RewardTools.GetRewardIconPath(reward).ToString();

        IconSpr.mainTexture = GameAssetCache.LoadTexture(path, false, true, true);
        Goldpackage_DescLabel.text = RewardTools.GetRewardText(reward);
        GoldPackage_Count.text = RewardTools.GetRewardCount(reward).ToString();
    }
}
