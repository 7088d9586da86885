/// <summary>
/// Column numbers of the plane chip table (Resources/Data/AirPlaneMake.txt): one row a chip
/// item, the plane type it belongs to and the plane it makes.
/// </summary>
public class ExlField_AirPlaneMake
{
    public static int ChipType;

    static ExlField_AirPlaneMake()
    {
        ExlData data = ExlDataMgr.AirPlaneMake;
        if (data != null)
        {
            data.GetFieldByName("ChipType", out ChipType);
        }
    }
}
