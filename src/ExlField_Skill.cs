/// <summary>
/// Column numbers of the building skill table (Resources/Data/Skill.txt) and its lookups: one row a
/// skill that a building level unlocks, its name translation key and its icon.
/// </summary>
public class ExlField_Skill
{
    private static int SkillName;
    private static int Icon;

    static ExlField_Skill()
    {
        ExlData data = ExlDataMgr.GetDataByName("Skill");
        if (data != null)
        {
            data.GetFieldByName("SkillName", out SkillName);
            data.GetFieldByName("Icon", out Icon);
        }
    }

    private static ExlRow Row(int id)
    {
        ExlData data = ExlDataMgr.GetDataByName("Skill");
        return data == null ? null : data.GetRowById(id);
    }

    /// <summary>
    /// The translated name of a building skill; an unknown id gives the id in brackets.
    /// </summary>
    public static string GetSkillNameByID(int id)
    {
        ExlRow row = Row(id);
        return row == null ? "[" + id + "]" : ExlDataMgr.GetTranslation(row.GetRowField(SkillName).ToString());
    }

    /// <summary>
    /// The icon path of a building skill; empty for an unknown id.
    /// </summary>
    public static string GetSkillIconByID(int id)
    {
        ExlRow row = Row(id);
        return row == null ? string.Empty : row.GetRowField(Icon).ToString();
    }
}
