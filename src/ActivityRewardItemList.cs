using net_pb;
using UnityEngine;

/// <summary>
/// One reward line of an event's rank rewards: the reward's picture, name and amount, from the
/// reward's type and two arguments as the RankReward table gives them.
/// </summary>
public class ActivityRewardItemList : MonoBehaviour
{
    public UITexture Icon;
    public UILabel NameLab;
    public UILabel NumLab;

    public void InitById(int type, int arg1, int arg2)
    {
        PBReward reward = new PBReward();
        reward.type = type;
        reward.arg1 = arg1;
        reward.arg2 = arg2;
        if (Icon != null) Icon.mainTexture = GameAssetCache.LoadTexture(RewardTools.GetRewardIconPath(reward), false, true, true);
        if (NameLab != null) NameLab.text = RewardTools.GetRewardNameLab(reward);
        if (NumLab != null) NumLab.text = "*" + GameCoinUtil.ToQianFenHaoString(RewardTools.GetRewardCount(reward));
    }
}
