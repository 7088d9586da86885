/// <summary>
/// Column numbers of the world land table (Resources/Data/WorldLand.txt): one row a kind of land
/// or water on the world map, LandName the translation key of its name.
/// </summary>
public class ExlField_WorldLand
{
    public static int LandName;

    static ExlField_WorldLand()
    {
        ExlData data = ExlDataMgr.WorldLand;
        if (data != null)
        {
            data.GetFieldByName("LandName", out LandName);
        }
    }
}
