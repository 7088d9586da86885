/// <summary>
/// Column numbers of the carrier skill table (Resources/Data/CVSkill.txt): name translation
/// key, highest level, and the skill it hangs on (LinkSkillID, -1 none) with the level of that
/// skill that opens it.
/// </summary>
public class ExlField_CVSkill
{
    public static int SkillName;
    public static int MaxLevel;
    public static int LinkSkillID;
    public static int UnlockSkillLevel;

    static ExlField_CVSkill()
    {
        ExlData data = ExlDataMgr.CVSkill;
        if (data != null)
        {
            data.GetFieldByName("SkillName", out SkillName);
            data.GetFieldByName("MaxLevel", out MaxLevel);
            data.GetFieldByName("LinkSkillID", out LinkSkillID);
            data.GetFieldByName("UnlockSkillLevel", out UnlockSkillLevel);
        }
    }
}
