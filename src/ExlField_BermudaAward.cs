using System.Collections.Generic;

/// <summary>
/// Column numbers of the wonder reward table (Resources/Data/BermudaAward.txt) and the reward
/// tiers of a row. AreaStart and PowerRange are "min,max" ranges of server days and of power
/// (-1 max: no limit). Each row has five tiers, level 0 (the highest target) to 4 (the lowest),
/// in the columns Point_n (target points), Item_n and Num_n (the reward item and its count) and
/// Name_n (translation key of the tier's name).
/// </summary>
public class ExlField_BermudaAward
{
    /// <summary>
    /// One reward tier of a row.
    /// </summary>
    public class RewardInfoResult
    {
        public int level;
        public long targetPoint;
        public int id;
        public int num;
        public string nameStr;
    }

    public static int AreaStart;
    public static int PowerRange;

    private static List<int> Point = new List<int>();
    private static List<int> Item = new List<int>();
    private static List<int> Num = new List<int>();
    private static List<int> Name = new List<int>();

    static ExlField_BermudaAward()
    {
        ExlData data = ExlDataMgr.BermudaAward;
        if (data != null)
        {
            data.GetFieldByName("AreaStart", out AreaStart);
            data.GetFieldByName("PowerRange", out PowerRange);
            int point, item, num, name;
            while (data.GetFieldByName("Point_" + Point.Count, out point)
                && data.GetFieldByName("Item_" + Point.Count, out item)
                && data.GetFieldByName("Num_" + Point.Count, out num)
                && data.GetFieldByName("Name_" + Point.Count, out name))
            {
                Point.Add(point);
                Item.Add(item);
                Num.Add(num);
                Name.Add(name);
            }
        }
    }

    /// <summary>
    /// The reward tiers of a row, level 0 first.
    /// </summary>
    public static List<RewardInfoResult> GetResultByRow(ExlRow row)
    {
        List<RewardInfoResult> results = new List<RewardInfoResult>();
        for (int level = 0; level < Point.Count; level++)
        {
            RewardInfoResult result = new RewardInfoResult();
            result.level = level;
            result.targetPoint = (int)row.GetRowField(Point[level]);
            result.id = (int)row.GetRowField(Item[level]);
            result.num = (int)row.GetRowField(Num[level]);
            result.nameStr = ExlDataMgr.GetTranslation(row.GetRowField(Name[level]).ToString());
            results.Add(result);
        }
        return results;
    }

    /// <summary>
    /// The least power that earns wonder rewards: the lowest start of any row's PowerRange
    /// ("min,max"); 0 when the table has no rows.
    /// </summary>
    public static long GetMinPower()
    {
        ExlData data = ExlDataMgr.BermudaAward;
        long min = -1;
        for (int i = 0; data != null && i < data.GetRowCount(); i++)
        {
            long start = long.Parse(data.GetRowByIndex(i).GetRowField(PowerRange).ToString().Split(',')[0]);
            if (min < 0 || start < min)
            {
                min = start;
            }
        }
        return min < 0 ? 0 : min;
    }
}
