/// <summary>
/// Column numbers of the march icon table (Resources/Data/MarchIcon.txt): whether the icon
/// has an image (0 none) and its texture path.
/// </summary>
public class ExlField_MarchIcon
{
    public static int IfResource;
    public static int Res;
    public static int IfAlliance;

    static ExlField_MarchIcon()
    {
        ExlData data = ExlDataMgr.MarchIcon;
        if (data != null)
        {
            data.GetFieldByName("IfResource", out IfResource);
            data.GetFieldByName("Res", out Res);
            data.GetFieldByName("IfAlliance", out IfAlliance);
        }
    }
}
