/// <summary>
/// The warship table (Resources/Data/Ship.txt): one row a warship id, the translation key of its
/// name and its icon path.
/// </summary>
public class ExlField_Ship
{
    private static int ShipName;
    private static int Res;

    static ExlField_Ship()
    {
        ExlData data = ExlDataMgr.GetDataByName("Ship");
        if (data != null)
        {
            data.GetFieldByName("ShipName", out ShipName);
            data.GetFieldByName("Res", out Res);
        }
    }

    private static string Value(int id, int column)
    {
        ExlData data = ExlDataMgr.GetDataByName("Ship");
        ExlRow row = data == null ? null : data.GetRowById(id);
        return row == null ? string.Empty : row.GetRowField(column).ToString();
    }

    /// <summary>
    /// The icon path of a warship; empty for an unknown id.
    /// </summary>
    public static string GetShipIcon(int id)
    {
        return Value(id, Res);
    }

    /// <summary>
    /// The translation key of a warship's name; empty for an unknown id.
    /// </summary>
    public static string GetShipName(int id)
    {
        return Value(id, ShipName);
    }
}
