/// <summary>
/// Column numbers of the light guide table (Resources/Data/WeakGuide.txt): one row a hint that
/// points at a button (Target, the object's name) of a building (BuildingID, a BuildingType).
/// </summary>
public class ExlField_WeakGuide
{
    public static int BuildingID;
    public static int Target;

    static ExlField_WeakGuide()
    {
        ExlData data = ExlDataMgr.WeakGuide;
        if (data != null)
        {
            data.GetFieldByName("BuildingID", out BuildingID);
            data.GetFieldByName("Target", out Target);
        }
    }
}
