/// <summary>
/// The carrier level table (Resources/Data/CVLevel.txt): one row a level, Exp_q the experience
/// that a carrier of quality q needs to complete that level, SkillPoint_q the skill points that a
/// carrier of quality q has in all at that level.
/// </summary>
public class ExlField_CVLevel
{
    /// <summary>
    /// The experience a carrier of a quality needs at a level, as text; "0" when the table has
    /// no such level or quality.
    /// </summary>
    public static string GetMaxExpToStringByLv(int quality, int level)
    {
        ExlData data = ExlDataMgr.GetDataByName("CVLevel");
        ExlRow row = data == null ? null : data.GetRowById(level);
        int column;
        if (row == null || !data.GetFieldByName("Exp_" + quality, out column))
        {
            return "0";
        }
        return row.GetRowField(column).ToString();
    }

    /// <summary>
    /// The experience a carrier of a quality needs at a level (column Exp_quality); 0 when the
    /// table has no such level or quality.
    /// </summary>
    public static long GetMaxExpByLv(int quality, int level)
    {
        return long.Parse(GetMaxExpToStringByLv(quality, level));
    }

    /// <summary>
    /// The skill points a carrier of a quality has in all at a level; 0 when the table has no
    /// such level or quality.
    /// </summary>
    public static int GetSkillPoint(int level, int quality)
    {
        ExlData data = ExlDataMgr.GetDataByName("CVLevel");
        ExlRow row = data == null ? null : data.GetRowById(level);
        int column;
        if (row == null || !data.GetFieldByName("SkillPoint_" + quality, out column))
        {
            return 0;
        }
        return (int)row.GetRowField(column);
    }
}
