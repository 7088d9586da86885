/// <summary>
/// Column numbers of the game settings table (Resources/Data/GameConfig.txt) and its lookups: one
/// row a setting, Arg1 to Arg4 its values as text (numbers, comma lists or patterns, as the
/// setting needs).
/// </summary>
public class ExlField_GameConfig
{
    public static int Arg1;
    public static int Arg2;
    public static int Arg3;
    public static int Arg4;

    static ExlField_GameConfig()
    {
        ExlData data = ExlDataMgr.GameConfig;
        if (data != null)
        {
            data.GetFieldByName("Arg1", out Arg1);
            data.GetFieldByName("Arg2", out Arg2);
            data.GetFieldByName("Arg3", out Arg3);
            data.GetFieldByName("Arg4", out Arg4);
        }
    }

    private static string Arg(int id, int column)
    {
        ExlData data = ExlDataMgr.GameConfig;
        ExlRow row = data == null ? null : data.GetRowById(id);
        return row == null ? string.Empty : row.GetRowField(column).ToString();
    }

    /// <summary>
    /// The first value of a setting as text; empty for an unknown id.
    /// </summary>
    public static string GetArg1(int id)
    {
        return Arg(id, Arg1);
    }

    public static string GetArg2(int id)
    {
        return Arg(id, Arg2);
    }

    public static string GetArg3(int id)
    {
        return Arg(id, Arg3);
    }

    public static string GetArg4(int id)
    {
        return Arg(id, Arg4);
    }
}
