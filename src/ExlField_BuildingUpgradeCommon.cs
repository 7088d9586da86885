/// <summary>
/// Column numbers shared by the building upgrade tables (BaseUP, DockUP, OilRigUP, ...; one row
/// a level). Init reads them from the header of the table in use.
/// </summary>
public class ExlField_BuildingUpgradeCommon
{
    public static int Level;

    /// <summary>
    /// Takes the column numbers from the header of the upgrade table Resources/Data/name.
    /// </summary>
    public static void Init(string name)
    {
        ExlData data = ExlDataMgr.GetDataByName(name);
        if (data != null)
        {
            data.GetFieldByName("Level", out Level);
        }
    }
}
