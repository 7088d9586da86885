using net_pb;
using UnityEngine;

/// <summary>
/// One row of an event's rank rewards: up to three rewards, each with its icon, name and count.
/// </summary>
public class ActivityRewardItem : MonoBehaviour
{
    public GameObject[] Rewards = new GameObject[3];
    public UITexture[] RewardIcons = new UITexture[3];
    public UILabel[] RewardNames = new UILabel[3];

    /// <summary>
    /// Reward k of the row is RewardArgk_1 (the reward type), RewardArgk_2 (its first argument)
    /// and RewardArgk_3 (its second); a reward whose type or first argument is -1 is hidden.
    /// </summary>
    public void Init(ExlRow line)
    {
        ShowReward(0, line, ExlField_RankReward.RewardArg1_1, ExlField_RankReward.RewardArg1_2, ExlField_RankReward.RewardArg1_3);
        ShowReward(1, line, ExlField_RankReward.RewardArg2_1, ExlField_RankReward.RewardArg2_2, ExlField_RankReward.RewardArg2_3);
        ShowReward(2, line, ExlField_RankReward.RewardArg3_1, ExlField_RankReward.RewardArg3_2, ExlField_RankReward.RewardArg3_3);
    }

    private void ShowReward(int index, ExlRow line, int typeField, int arg1Field, int arg2Field)
    {
        PBReward reward = new PBReward();
        reward.type = (int)line.GetRowField(typeField);
        reward.arg1 = long.Parse(line.GetRowField(arg1Field).ToString());
        reward.arg2 = (int)line.GetRowField(arg2Field);
        bool show = reward.type != -1 && reward.arg1 != -1;
        Rewards[index].SetActive(show);
        if (show)
        {
            RewardIcons[index].mainTexture = GameAssetCache.LoadTexture(RewardTools.GetRewardIconPath(reward), false, true, true);
            RewardNames[index].text = RewardTools.GetRewardNameLab(reward) + " *" + RewardTools.GetRewardCount(reward);
        }
    }
}
