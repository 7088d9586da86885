/// <summary>
/// Column numbers of the storehouse's upgrade table (Resources/Data/StoreHouseUP.txt, one row a
/// level): the level list's info value.
/// </summary>
public class ExlField_StorehouseUP
{
    public static int Level;
    public static int Info_1;

    static ExlField_StorehouseUP()
    {
        ExlData data = ExlDataMgr.StoreHouseUP;
        if (data != null)
        {
            data.GetFieldByName("Level", out Level);
            data.GetFieldByName("Info_1", out Info_1);
        }
    }
}
