/// <summary>
/// Column numbers of the material table (Resources/Data/Material.txt): name translation key,
/// icon path, quality level 1 to 5 and the translation key of where it is found.
/// </summary>
public class ExlField_Material
{
    public static int MaterialID;
    public static int Name;
    public static int Res;
    public static int MaterialLevel;
    public static int GetWay;

    static ExlField_Material()
    {
        ExlData data = ExlDataMgr.Material;
        if (data != null)
        {
            data.GetFieldByName("MaterialID", out MaterialID);
            data.GetFieldByName("Name", out Name);
            data.GetFieldByName("Res", out Res);
            data.GetFieldByName("MaterialLevel", out MaterialLevel);
            data.GetFieldByName("GetWay", out GetWay);
        }
    }
}
