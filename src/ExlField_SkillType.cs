/// <summary>
/// Column numbers of the research skill table (Resources/Data/SkillType.txt) and the skill
/// lookups: one row a skill, the translation key of its name, its icon path, its kind
/// (SkillType, a SkillTypeEnum), its place in the research tree (SkillPlace, "column,row") and
/// the translation key of its tip (Tips).
/// </summary>
public class ExlField_SkillType
{
    public static int SkillID;
    public static int SkillName;
    public static int Res;
    public static int SkillPlace;
    public static int SkillType;

    private static int Tips;

    static ExlField_SkillType()
    {
        ExlData data = ExlDataMgr.GetDataByName("SkillType");
        if (data != null)
        {
            data.GetFieldByName("SkillPlace", out SkillPlace);
            data.GetFieldByName("SkillType", out SkillType);
            data.GetFieldByName("SkillID", out SkillID);
            data.GetFieldByName("SkillName", out SkillName);
            data.GetFieldByName("Res", out Res);
            data.GetFieldByName("Tips", out Tips);
        }
    }

    private static ExlRow Row(int skillId)
    {
        ExlData data = ExlDataMgr.GetDataByName("SkillType");
        return data == null ? null : data.GetRowById(skillId);
    }

    /// <summary>
    /// The icon path of a skill; empty for an unknown id.
    /// </summary>
    public static string GetSkillIcon(int skillId)
    {
        ExlRow row = Row(skillId);
        return row == null ? string.Empty : row.GetRowField(Res).ToString();
    }

    /// <summary>
    /// The translated name of a skill; an unknown id gives the id in brackets.
    /// </summary>
    public static string GetSkillName(int skillId)
    {
        ExlRow row = Row(skillId);
        if (row == null)
        {
            return "[" + skillId + "]";
        }
        return ExlDataMgr.GetTranslation(row.GetRowField(SkillName).ToString());
    }

    /// <summary>
    /// The translated tip of a skill (what its levels give); an unknown id gives the id in
    /// brackets.
    /// </summary>
    public static string GetTips(int skillId)
    {
        ExlRow row = Row(skillId);
        if (row == null)
        {
            return "[" + skillId + "]";
        }
        return ExlDataMgr.GetTranslation(row.GetRowField(Tips).ToString());
    }
}
