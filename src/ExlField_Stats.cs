/// <summary>
/// Column numbers of the statistics table (Resources/Data/Stats.txt) and the name lookup: one
/// row a statistic id, StatsName the translation key of its name, If_Rank 1 for one shown on a
/// player's ranking page and Alliance_Rank 1 for one shown on the alliance's.
/// </summary>
public class ExlField_Stats
{
    public static int StatsID;
    public static int StatsName;
    public static int Alliance_Rank;
    public static int If_Rank;

    private static int RankTitle;

    static ExlField_Stats()
    {
        ExlData data = ExlDataMgr.GetDataByName("Stats");
        if (data != null)
        {
            data.GetFieldByName("Alliance_Rank", out Alliance_Rank);
            data.GetFieldByName("If_Rank", out If_Rank);
            data.GetFieldByName("StatsID", out StatsID);
            data.GetFieldByName("StatsName", out StatsName);
            data.GetFieldByName("RankTitle", out RankTitle);
        }
    }

    /// <summary>
    /// The translated name of a statistic; an unknown id gives the id in brackets.
    /// </summary>
    public static string GetNameByStatsID(int statsId)
    {
        ExlData data = ExlDataMgr.GetDataByName("Stats");
        ExlRow row = data == null ? null : data.GetRowById(statsId);
        if (row == null)
        {
            return "[" + statsId + "]";
        }
        return ExlDataMgr.GetTranslation(row.GetRowField(StatsName).ToString());
    }

    /// <summary>
    /// The translated title of the ranking by a stat; an unknown id gives the id in brackets.
    /// </summary>
    public static string GetRankTitleName(int statsId)
    {
        ExlData data = ExlDataMgr.GetDataByName("Stats");
        ExlRow row = data == null ? null : data.GetRowById(statsId);
        if (row == null)
        {
            return "[" + statsId + "]";
        }
        return ExlDataMgr.GetTranslation(row.GetRowField(RankTitle).ToString());
    }
}
