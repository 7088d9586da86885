/// <summary>
/// Column numbers of the plane chip table (Resources/Data/AirPlaneMake.txt): one row a chip
/// item (ChipID), the plane type it belongs to and the plane it makes (MakePlaneID).
/// </summary>
public class ExlField_AirPlaneMake
{
    public static int ChipType;
    public static int ChipID;
    public static int MakePlaneID;

    static ExlField_AirPlaneMake()
    {
        ExlData data = ExlDataMgr.AirPlaneMake;
        if (data != null)
        {
            data.GetFieldByName("ChipID", out ChipID);
            data.GetFieldByName("MakePlaneID", out MakePlaneID);
            data.GetFieldByName("ChipType", out ChipType);
        }
    }
}
