using net_pb;
using UnityEngine;

/// <summary>
/// One research of the academy's skill tree: icon, name and the level researched. A skill is
/// open once the academy lists it (Game.AcademyMgr.AcademySkillList, key the skill id, value its
/// level); until then it shows locked. Effect marks the skill a guide points at, SpecialEffect
/// the one being researched.
/// </summary>
public class StrengthenSkillList : MonoBehaviour
{
    public UITexture Icon;
    public UILabel NameLab;
    public UILabel LevelLab;
    public GameObject LockObj;
    public GameObject Effect;
    public GameObject SpecialEffect;

    public int SkillId;
    public ExlRow SkillRow;
    /// <summary>
    /// The academy window the skill is listed in.
    /// </summary>
    public MonoBehaviour Academy;

    public void InitAcademySkillList(MonoBehaviour academy, ExlRow skillRow)
    {
        Academy = academy;
        SkillRow = skillRow;
        SkillId = (int)skillRow.GetRowField(ExlField_SkillType.SkillID);
        Icon.mainTexture = GameAssetCache.LoadTexture(ExlField_SkillType.GetSkillIcon(SkillId), false, true, true);
        NameLab.text = ExlField_SkillType.GetSkillName(SkillId);
        Effect.SetActive(false);
        SpecialEffect.SetActive(false);
        panduanjiesuo();
    }

    /// <summary>
    /// Shows whether the skill is open now, and its level.
    /// </summary>
    public void panduanjiesuo()
    {
        PBIntKeyValue skill = Game.AcademyMgr.AcademySkillList.Find(s => s.key == SkillId);
        LockObj.SetActive(skill == null);
        LevelLab.text = skill == null ? "0" : skill.value.ToString();
    }
}
