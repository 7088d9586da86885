/// <summary>
/// Column numbers of the event rank reward table (Resources/Data/RankReward.txt): Object is
/// the event kind that a row belongs to; reward k of the row is RewardArgk_1 (the reward type:
/// 1 gold, 2 uranium, 3 electricity, 4 oil, 7 an item; -1 none), RewardArgk_2 (the amount, or
/// the item id) and RewardArgk_3 (the item count).
/// </summary>
public class ExlField_RankReward
{
    public static int Object;
    public static int RewardArg1_1;
    public static int RewardArg1_2;
    public static int RewardArg1_3;
    public static int RewardArg2_1;
    public static int RewardArg2_2;
    public static int RewardArg2_3;
    public static int RewardArg3_1;
    public static int RewardArg3_2;
    public static int RewardArg3_3;

    static ExlField_RankReward()
    {
        ExlData data = ExlDataMgr.RankReward;
        if (data != null)
        {
            data.GetFieldByName("Object", out Object);
            data.GetFieldByName("RewardArg1_1", out RewardArg1_1);
            data.GetFieldByName("RewardArg1_2", out RewardArg1_2);
            data.GetFieldByName("RewardArg1_3", out RewardArg1_3);
            data.GetFieldByName("RewardArg2_1", out RewardArg2_1);
            data.GetFieldByName("RewardArg2_2", out RewardArg2_2);
            data.GetFieldByName("RewardArg2_3", out RewardArg2_3);
            data.GetFieldByName("RewardArg3_1", out RewardArg3_1);
            data.GetFieldByName("RewardArg3_2", out RewardArg3_2);
            data.GetFieldByName("RewardArg3_3", out RewardArg3_3);
        }
    }

    /// <summary>
    /// The n-th row (counted from 1, in table order) of an event kind's rank rewards; null when
    /// the kind has fewer rows.
    /// </summary>
    public static ExlRow GetActivityRankRewardLine(int objectType, int n)
    {
        ExlData data = ExlDataMgr.RankReward;
        int found = 0;
        for (int i = 0; data != null && i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            if ((int)row.GetRowField(Object) == objectType && ++found == n)
            {
                return row;
            }
        }
        return null;
    }
}
