/// <summary>
/// Column numbers of the troop table (Resources/Data/Troop.txt): a warship's rank and type.
/// </summary>
public class ExlField_Troop
{
    public static int TroopRank;
    public static int TroopType;

    static ExlField_Troop()
    {
        ExlData data = ExlDataMgr.Troop;
        if (data != null)
        {
            data.GetFieldByName("TroopRank", out TroopRank);
            data.GetFieldByName("TroopType", out TroopType);
        }
    }
}
