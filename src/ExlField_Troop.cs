/// <summary>
/// Column numbers of the troop table (Resources/Data/Troop.txt): one row a warship id (the Ship
/// ids), its rank, its type and the name shown for it.
/// </summary>
public class ExlField_Troop
{
    public static int TroopRank;
    public static int TroopType;
    public static int TroopID;
    public static int TroopName;

    static ExlField_Troop()
    {
        ExlData data = ExlDataMgr.Troop;
        if (data != null)
        {
            data.GetFieldByName("TroopID", out TroopID);
            data.GetFieldByName("TroopName", out TroopName);
            data.GetFieldByName("TroopRank", out TroopRank);
            data.GetFieldByName("TroopType", out TroopType);
        }
    }
}
