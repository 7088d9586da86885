/// <summary>
/// Column numbers of the material table (Resources/Data/Material.txt): name translation key,
/// icon path, quality level 1 to 5, the translation key of where it is found and the plane
/// experience it gives (Exp).
/// </summary>
public class ExlField_Material
{
    public static int MaterialID;
    public static int Name;
    public static int Res;
    public static int MaterialLevel;
    public static int GetWay;

    private static int Exp;
    public static int ID;

    static ExlField_Material()
    {
        ExlData data = ExlDataMgr.Material;
        if (data != null)
        {
            data.GetFieldByName("MaterialID", out ID);
            data.GetFieldByName("MaterialID", out MaterialID);
            data.GetFieldByName("Name", out Name);
            data.GetFieldByName("Res", out Res);
            data.GetFieldByName("MaterialLevel", out MaterialLevel);
            data.GetFieldByName("GetWay", out GetWay);
            data.GetFieldByName("Exp", out Exp);
        }
    }

    private static ExlRow Row(int id)
    {
        ExlData data = ExlDataMgr.Material;
        return data == null ? null : data.GetRowById(id);
    }

    /// <summary>
    /// The translated name of a material; an unknown id gives the id in brackets.
    /// </summary>
    public static string GetName(int id)
    {
        ExlRow row = Row(id);
        return row == null ? "[" + id + "]" : ExlDataMgr.GetTranslation(row.GetRowField(Name).ToString());
    }

    /// <summary>
    /// The icon path of a material; empty for an unknown id.
    /// </summary>
    public static string GetRes(int id)
    {
        ExlRow row = Row(id);
        return row == null ? string.Empty : row.GetRowField(Res).ToString();
    }

    /// <summary>
    /// The plane experience one of a material gives; 0 for an unknown id.
    /// </summary>
    public static int GetExp(int id)
    {
        ExlRow row = Row(id);
        return row == null ? 0 : (int)row.GetRowField(Exp);
    }
}
