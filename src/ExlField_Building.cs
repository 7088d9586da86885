/// <summary>
/// Column numbers of the building table (Resources/Data/Building.txt), one row a building type.
/// </summary>
public class ExlField_Building
{
    public static int BuildingName;

    static ExlField_Building()
    {
        ExlData data = ExlDataMgr.Building;
        if (data != null)
        {
            data.GetFieldByName("BuildingName", out BuildingName);
        }
    }
}
