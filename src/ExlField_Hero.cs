/// <summary>
/// The hero level table (Resources/Data/Hero.txt): one row a level, ReachExp the total
/// experience at which a hero reaches it.
/// </summary>
public class ExlField_Hero
{
    private static int ReachExp;

    static ExlField_Hero()
    {
        ExlData data = ExlDataMgr.GetDataByName("Hero");
        if (data != null)
        {
            data.GetFieldByName("ReachExp", out ReachExp);
        }
    }

    /// <summary>
    /// The total experience at which a hero reaches a level; 0 past the highest level.
    /// </summary>
    public static int GetHeroReachExp(int level)
    {
        ExlData data = ExlDataMgr.GetDataByName("Hero");
        ExlRow row = data == null ? null : data.GetRowById(level);
        return row == null ? 0 : (int)row.GetRowField(ReachExp);
    }
}
