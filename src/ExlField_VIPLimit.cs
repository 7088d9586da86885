using System.Collections.Generic;

/// <summary>
/// Column numbers of the VIP level table (Resources/Data/VIPLimit.txt), one row a VIP level:
/// the level (VIP), the VIP points it needs (NeedPt), the free speed-up seconds, three privilege
/// texts, the lottery discount in hundredths of a percent, whether alliance and daily quests
/// complete at once (AllianceQuestNoTime, DailyQuestNoTime: above 0 yes), and the boost slots BoostID_n (a RoleBoosts id, -1 none) with their values NUM_n.
/// </summary>
public class ExlField_VIPLimit
{
    public static int VIP;
    public static int NeedPt;
    public static int FreeTime;
    public static int AllianceQuestNoTime;
    public static int DailyQuestNoTime;
    public static int Text_1;
    public static int Text_2;
    public static int Text_3;
    public static int DiscountPumpingTimes;

    /// <summary>
    /// The columns BoostID_1, BoostID_2, ... in order.
    /// </summary>
    public static int[] BoostID;

    /// <summary>
    /// The columns NUM_1, NUM_2, ... in order.
    /// </summary>
    public static int[] NUM;

    static ExlField_VIPLimit()
    {
        ExlData data = ExlDataMgr.VIPLimit;
        if (data != null)
        {
            data.GetFieldByName("VIP", out VIP);
            data.GetFieldByName("NeedPt", out NeedPt);
            data.GetFieldByName("FreeTime", out FreeTime);
            data.GetFieldByName("AllianceQuestNoTime", out AllianceQuestNoTime);
            data.GetFieldByName("DailyQuestNoTime", out DailyQuestNoTime);
            data.GetFieldByName("Text_1", out Text_1);
            data.GetFieldByName("Text_2", out Text_2);
            data.GetFieldByName("Text_3", out Text_3);
            data.GetFieldByName("DiscountPumpingTimes", out DiscountPumpingTimes);
            BoostID = Columns(data, "BoostID_");
            NUM = Columns(data, "NUM_");
        }
    }

    /// <summary>
    /// The numbers of the columns prefix1, prefix2, ... as far as the table has them.
    /// </summary>
    private static int[] Columns(ExlData data, string prefix)
    {
        List<int> columns = new List<int>();
        int column;
        while (data.GetFieldByName(prefix + (columns.Count + 1), out column))
        {
            columns.Add(column);
        }
        return columns.ToArray();
    }
}
