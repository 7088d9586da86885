using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// One skill in a carrier's skill tree: name and level out of its top level. A skill linked to
/// another (LinkSkillID, -1 for none) stays locked until that skill reaches UnlockSkillLevel.
/// </summary>
public class CVSkillList : MonoBehaviour
{
    public UILabel NameLab;
    public UILabel LevelLab;
    public GameObject LockObj;

    public int CVInfoId;
    public int CVProduceId;
    public int curCVSkillId;
    public int Level;
    public int MaxLevel;
    public int LinkSkillID = -1;
    public int UnlockSkillLevel;

    public void InitSkillList(int cvInfoId, int cvProduceId, int skillId, int skillLevel)
    {
        CVInfoId = cvInfoId;
        CVProduceId = cvProduceId;
        curCVSkillId = skillId;
        ExlRow row = ExlDataMgr.CVSkill.GetRowById(skillId);
        NameLab.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_CVSkill.SkillName).ToString());
        MaxLevel = (int)row.GetRowField(ExlField_CVSkill.MaxLevel);
        LinkSkillID = (int)row.GetRowField(ExlField_CVSkill.LinkSkillID);
        UnlockSkillLevel = (int)row.GetRowField(ExlField_CVSkill.UnlockSkillLevel);
        Refresh(skillLevel);
    }

    /// <summary>
    /// Shows the skill at a new level.
    /// </summary>
    public void Refresh(int level)
    {
        Level = level;
        LevelLab.text = Level + "/" + MaxLevel;
        LockObj.SetActive(!IsUnlocked());
    }

    /// <summary>
    /// The carrier's skill points were given back: the skill is at level 0 again.
    /// </summary>
    public void ResetSkill()
    {
        Refresh(0);
    }

    private bool IsUnlocked()
    {
        if (LinkSkillID == -1)
        {
            return true;
        }
        List<PBIntKeyValue> skills;
        if (!Game.CVMgr.CVSkillDic.TryGetValue(CVProduceId, out skills))
        {
            return false;
        }
        foreach (PBIntKeyValue skill in skills)
        {
            if (skill.key == LinkSkillID)
            {
                return skill.value >= UnlockSkillLevel;
            }
        }
        return false;
    }
}
