/// <summary>
/// Column numbers of the warship table (Resources/Data/Ship.txt) and the warship lookups: one
/// row a warship id, the translation key of its name (its English name), its icon path and the
/// Unlock research that opens it.
/// </summary>
public class ExlField_Ship
{
    public static int UnlockId;

    private static int ShipName;
    private static int Res;

    static ExlField_Ship()
    {
        ExlData data = ExlDataMgr.Ship;
        if (data != null)
        {
            data.GetFieldByName("UnlockId", out UnlockId);
            data.GetFieldByName("ShipName", out ShipName);
            data.GetFieldByName("Res", out Res);
        }
    }

    private static string Value(int id, int column)
    {
        ExlData data = ExlDataMgr.Ship;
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
    /// The translated name of a warship; empty for an unknown id.
    /// </summary>
    public static string GetShipName(int id)
    {
        string key = Value(id, ShipName);
        return key.Length == 0 ? key : ExlDataMgr.GetTranslation(key);
    }
}
