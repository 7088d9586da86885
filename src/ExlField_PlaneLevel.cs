/// <summary>
/// Column numbers of the plane level table (Resources/Data/PlaneLevel.txt) and the experience
/// lookup: one row a plane type (1 fighter, 2 dive bomber, 3 torpedo bomber) at a level, with the
/// materials that raise it (Need_Material comma-separated Material ids, Material_Num their counts
/// in the same order), the uranium it costs and the experience the level takes (Exp, times the
/// plane's PlaneLevel factor).
/// </summary>
public class ExlField_PlaneLevel
{
    public static int PlaneType;
    public static int PlaneLevel;
    public static int Need_Material;
    public static int Material_Num;
    public static int NeedUranium;

    private static int Exp;

    static ExlField_PlaneLevel()
    {
        ExlData data = ExlDataMgr.PlaneLevel;
        if (data != null)
        {
            data.GetFieldByName("PlaneType", out PlaneType);
            data.GetFieldByName("PlaneLevel", out PlaneLevel);
            data.GetFieldByName("Need_Material", out Need_Material);
            data.GetFieldByName("Material_Num", out Material_Num);
            data.GetFieldByName("NeedUranium", out NeedUranium);
            data.GetFieldByName("Exp", out Exp);
        }
    }

    /// <summary>
    /// The base experience of a plane level (the first row of that level); 0 when the table
    /// has no such level.
    /// </summary>
    public static int GetPlaneExp(int level)
    {
        ExlData data = ExlDataMgr.PlaneLevel;
        for (int i = 0; data != null && i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            if ((int)row.GetRowField(PlaneLevel) == level)
            {
                return (int)row.GetRowField(Exp);
            }
        }
        return 0;
    }
}
