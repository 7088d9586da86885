/// <summary>
/// Column numbers of the city plot table (Resources/Data/CitySpace.txt) and the click effect
/// lookup: one row a plot (its land id), its kind (SpaceType, a CitySpaceType id; 4 a plot that
/// may stay empty), the base level that opens it, where it stands (CoordinateX, CoordinateY), where
/// its name and timer are drawn ("x,y"), the animations on it (AnimIds) and the effect a click on it
/// shows.
/// </summary>
public class ExlField_CitySpace
{
    public static int SpaceType;
    public static int NeedBuildingLv;
    public static int CoordinateX;
    public static int CoordinateY;
    public static int BuildingTextPos;
    public static int BuildingTimePos;
    public static int AnimIds;

    private static int ClickEffectID;

    static ExlField_CitySpace()
    {
        ExlData data = ExlDataMgr.CitySpace;
        if (data != null)
        {
            data.GetFieldByName("SpaceType", out SpaceType);
            data.GetFieldByName("NeedBuildingLv", out NeedBuildingLv);
            data.GetFieldByName("CoordinateX", out CoordinateX);
            data.GetFieldByName("CoordinateY", out CoordinateY);
            data.GetFieldByName("BuildingTextPos", out BuildingTextPos);
            data.GetFieldByName("BuildingTimePos", out BuildingTimePos);
            data.GetFieldByName("AnimIds", out AnimIds);
            data.GetFieldByName("ClickEffectID", out ClickEffectID);
        }
    }

    /// <summary>
    /// The effect shown when a plot is clicked; 0 for an unknown plot.
    /// </summary>
    public static int GetClickEffectId(int id)
    {
        ExlData data = ExlDataMgr.CitySpace;
        ExlRow row = data == null ? null : data.GetRowById(id);
        return row == null ? 0 : (int)row.GetRowField(ClickEffectID);
    }
}
