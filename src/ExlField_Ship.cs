using System.Collections.Generic;

/// <summary>
/// Column numbers of the warship table (Resources/Data/Ship.txt) and the warship lookups: one
/// row a warship id, the translation key of its name, its icon path and the
/// Unlock research that opens it, its type (1 battleship, 2 cruiser, 3 destroyer), its rank (1 to
/// 5) and its cargo (Load).
/// </summary>
public class ExlField_Ship
{
    public static int UnlockId;
    public static int ShipId;
    public static int ShipType;

    private static int ShipName;
    public static int Res;
    private static int ShipRank;
    private static int Load;

    static ExlField_Ship()
    {
        ExlData data = ExlDataMgr.Ship;
        if (data != null)
        {
            data.GetFieldByName("ShipId", out ShipId);
            data.GetFieldByName("ShipType", out ShipType);
            data.GetFieldByName("UnlockId", out UnlockId);
            data.GetFieldByName("ShipName", out ShipName);
            data.GetFieldByName("Res", out Res);
            data.GetFieldByName("ShipRank", out ShipRank);
            data.GetFieldByName("Load", out Load);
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

    /// <summary>
    /// The ids of the ships of a type (1 battleship, 2 cruiser, 3 destroyer), in table order.
    /// </summary>
    public static List<int> GetIdByType(int type)
    {
        List<int> ids = new List<int>();
        ExlData data = ExlDataMgr.Ship;
        for (int i = 0; data != null && i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            if ((int)row.GetRowField(ShipType) == type)
            {
                ids.Add((int)row.GetRowField(ShipId));
            }
        }
        return ids;
    }

    /// <summary>
    /// The id of the ship of a type at a rank (1 to 5); 0 when there is none.
    /// </summary>
    public static int GetIdByTypeRank(int type, int rank)
    {
        ExlData data = ExlDataMgr.Ship;
        for (int i = 0; data != null && i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            if ((int)row.GetRowField(ShipType) == type && (int)row.GetRowField(ShipRank) == rank)
            {
                return (int)row.GetRowField(ShipId);
            }
        }
        return 0;
    }

    /// <summary>
    /// The cargo one ship of an id carries; 0 for an unknown id.
    /// </summary>
    public static int GetShipLoad(int id)
    {
        ExlData data = ExlDataMgr.Ship;
        ExlRow row = data == null ? null : data.GetRowById(id);
        return row == null ? 0 : (int)row.GetRowField(Load);
    }
}
