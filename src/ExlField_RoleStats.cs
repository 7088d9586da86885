/// <summary>
/// Column numbers of the commander statistics table (Resources/Data/RoleStats.txt); StatsID is
/// the index of the value in Game.RoleData; If_Show_1 1 for one listed on a commander's page and
/// Show_Alliance 1 for one listed in the alliance's statistics.
/// </summary>
public class ExlField_RoleStats
{
    public static int StatsID;
    public static int StatsName;
    public static int StatsType;
    public static int OtherType;
    public static int ID;
    public static int If_Show_1;
    public static int Show_Alliance;

    /// <summary>
    /// The ranking flag of a stat (1: the rankings list it): the If_Rank column of the Stats table,
    /// whose rows the commander screen reads it from.
    /// </summary>
    public static int If_Rank;

    static ExlField_RoleStats()
    {
        ExlData data = ExlDataMgr.GetDataByName("RoleStats");
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("If_Show_1", out If_Show_1);
            data.GetFieldByName("Show_Alliance", out Show_Alliance);
            data.GetFieldByName("StatsID", out StatsID);
            data.GetFieldByName("StatsName", out StatsName);
            data.GetFieldByName("StatsType", out StatsType);
            data.GetFieldByName("OtherType", out OtherType);
        }
        ExlData stats = ExlDataMgr.Stats;
        if (stats != null)
        {
            stats.GetFieldByName("If_Rank", out If_Rank);
        }
    }
}
