/// <summary>
/// Column numbers of the boost table (Resources/Data/RoleBoosts.txt): name translation key,
/// group, value type (0 a plain number, 1 hundredths of a percent) and whether the commander
/// screen lists it (1); AttributeID the carrier attribute it raises.
/// </summary>
public class ExlField_RoleBoosts
{
    public static int ID;
    public static int BoostsName;
    public static int BoostType;
    public static int ValueType;
    public static int If_Show;
    public static int AttributeID;

    static ExlField_RoleBoosts()
    {
        ExlData data = ExlDataMgr.RoleBoosts;
        if (data != null)
        {
            data.GetFieldByName("AttributeID", out AttributeID);
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("BoostsName", out BoostsName);
            data.GetFieldByName("BoostType", out BoostType);
            data.GetFieldByName("ValueType", out ValueType);
            data.GetFieldByName("If_Show", out If_Show);
        }
    }

    /// <summary>
    /// The translated name of a boost; an unknown id gives the id in brackets.
    /// </summary>
    public static string GetBoostsName(int id)
    {
        ExlData data = ExlDataMgr.RoleBoosts;
        ExlRow row = data == null ? null : data.GetRowById(id);
        return row == null ? "[" + id + "]" : ExlDataMgr.GetTranslation(row.GetRowField(BoostsName).ToString());
    }

    /// <summary>
    /// The value type of a boost (its ValueType column); -1 for an unknown id.
    /// </summary>
    public static int GetValueType(int id)
    {
        ExlData data = ExlDataMgr.RoleBoosts;
        ExlRow row = data == null ? null : data.GetRowById(id);
        return row == null ? -1 : (int)row.GetRowField(ValueType);
    }
}
