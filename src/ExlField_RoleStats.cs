/// <summary>
/// Column numbers of the commander statistics table (Resources/Data/RoleStats.txt); StatsID is
/// the index of the value in Game.RoleData.
/// </summary>
public class ExlField_RoleStats
{
    public static int StatsID;
    public static int StatsName;
    public static int StatsType;
    public static int OtherType;

    static ExlField_RoleStats()
    {
        ExlData data = ExlDataMgr.GetDataByName("RoleStats");
        if (data != null)
        {
            data.GetFieldByName("StatsID", out StatsID);
            data.GetFieldByName("StatsName", out StatsName);
            data.GetFieldByName("StatsType", out StatsType);
            data.GetFieldByName("OtherType", out OtherType);
        }
    }
}
