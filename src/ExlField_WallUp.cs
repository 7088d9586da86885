/// <summary>
/// Column numbers of the wall's upgrade table (Resources/Data/WallUP.txt, one row a level): the
/// most traps it holds and its text (a format with {0}).
/// </summary>
public class ExlField_WallUp
{
    public static int MaxTrapCount;
    public static int MaxTrapCountText;

    static ExlField_WallUp()
    {
        ExlData data = ExlDataMgr.GetDataByName("WallUP");
        if (data != null)
        {
            data.GetFieldByName("MaxTrapCount", out MaxTrapCount);
            data.GetFieldByName("MaxTrapCountText", out MaxTrapCountText);
        }
    }
}
