/// <summary>
/// Column numbers of the plane table (Resources/Data/AirPlane.txt) and the icon lookup: one row
/// a plane, its type (1 fighter, 2 dive bomber, 3 torpedo bomber) with the type's name
/// translation key, its quality, the plane it improves to (NextID, 0 none), its highest level
/// and its icon path.
/// </summary>
public class ExlField_AirPlane
{
    public static int PlaneType;
    public static int PlaneTypeName;
    public static int PlaneQuality;
    public static int NextID;
    public static int Level_Max;

    private static int Res;

    static ExlField_AirPlane()
    {
        ExlData data = ExlDataMgr.AirPlane;
        if (data != null)
        {
            data.GetFieldByName("PlaneType", out PlaneType);
            data.GetFieldByName("PlaneTypeName", out PlaneTypeName);
            data.GetFieldByName("PlaneQuality", out PlaneQuality);
            data.GetFieldByName("NextID", out NextID);
            data.GetFieldByName("Level_Max", out Level_Max);
            data.GetFieldByName("Res", out Res);
        }
    }

    /// <summary>
    /// The icon path of a plane; empty for an unknown id.
    /// </summary>
    public static string GetRes(int planeId)
    {
        ExlData data = ExlDataMgr.AirPlane;
        ExlRow row = data == null ? null : data.GetRowById(planeId);
        return row == null ? string.Empty : row.GetRowField(Res).ToString();
    }
}
