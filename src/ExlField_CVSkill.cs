using System.Collections.Generic;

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

    /// <summary>
    /// The carrier skills that a skill unlocks when it reaches a level: those whose LinkSkillID is
    /// linkId and whose UnlockSkillLevel is level.
    /// </summary>
    public static List<int> GetSkillIdByLinkId(int linkId, int level)
    {
        List<int> ids = new List<int>();
        ExlData data = ExlDataMgr.CVSkill;
        for (int i = 0; data != null && i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            if ((int)row.GetRowField(LinkSkillID) == linkId && (int)row.GetRowField(UnlockSkillLevel) == level)
            {
                ids.Add((int)row.GetRowField(0));
            }
        }
        return ids;
    }
}
