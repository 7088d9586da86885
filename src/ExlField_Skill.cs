/// <summary>
/// Column numbers of the building skill table (Resources/Data/Skill.txt) and its lookups: one row a
/// skill level (ID; the id a building level unlocks), the research skill it is a level of
/// (SkillID, a SkillType id) and that level (Skill_Lv), its name translation key, its icon and
/// the boost it gives (BonusID, a RoleBoosts id, by BonusNum).
/// </summary>
public class ExlField_Skill
{
    public static int SkillID;
    public static int Skill_Lv;
    public static int BonusID;
    public static int BonusNum;

    private static int SkillName;
    private static int Icon;

    static ExlField_Skill()
    {
        ExlData data = ExlDataMgr.GetDataByName("Skill");
        if (data != null)
        {
            data.GetFieldByName("SkillID", out SkillID);
            data.GetFieldByName("Skill_Lv", out Skill_Lv);
            data.GetFieldByName("BonusID", out BonusID);
            data.GetFieldByName("BonusNum", out BonusNum);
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
