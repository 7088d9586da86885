/// <summary>
/// Column numbers of the city plot kind table (Resources/Data/CitySpaceType.txt): one row a kind of
/// plot, CanBuildingID the comma-separated building types that may be built on it.
/// </summary>
public class ExlField_CitySpaceType
{
    public static int CanBuildingID;

    static ExlField_CitySpaceType()
    {
        ExlData data = ExlDataMgr.CitySpaceType;
        if (data != null)
        {
            data.GetFieldByName("CanBuildingID", out CanBuildingID);
        }
    }
}
