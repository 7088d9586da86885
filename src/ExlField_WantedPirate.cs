/// <summary>
/// The wanted pirate table (Resources/Data/WantedPirate.txt): one row a pirate type (1 up), the
/// lowest and highest level that a player can search for.
/// </summary>
public class ExlField_WantedPirate
{
    private static int MinLv;
    private static int MaxLv;

    static ExlField_WantedPirate()
    {
        ExlData data = ExlDataMgr.GetDataByName("WantedPirate");
        if (data != null)
        {
            data.GetFieldByName("MinLv", out MinLv);
            data.GetFieldByName("MaxLv", out MaxLv);
        }
    }

    private static int Value(int type, int column)
    {
        ExlData data = ExlDataMgr.GetDataByName("WantedPirate");
        ExlRow row = data == null ? null : data.GetRowById(type);
        return row == null ? 0 : (int)row.GetRowField(column);
    }

    /// <summary>
    /// The lowest searchable level of a pirate type; 0 for an unknown type.
    /// </summary>
    public static int GetPirateMiniLv(int type)
    {
        return Value(type, MinLv);
    }

    /// <summary>
    /// The highest searchable level of a pirate type; 0 for an unknown type.
    /// </summary>
    public static int GetPirateMaxLv(int type)
    {
        return Value(type, MaxLv);
    }
}
