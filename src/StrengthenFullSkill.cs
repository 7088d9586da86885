/*
 * Shows a skill at its top level: a title with the level over that same level, the icon and
 * background sprites, and that level's bonus read from the skill table. Pressing the icon opens a
 * tip with the skill type's name and tip text, and releasing it closes the tip. ClickClose closes
 * the window.
 */
using UnityEngine;

public class StrengthenFullSkill : MonoBehaviour
{

    public UILabel Title;
    public UILabel ThisRank;
    public UITexture Icon;
    public UISprite Bg;
    public UISprite BgFrame;

    private string AllDesTitle;
    private string AllDesTip;
    private int Id;

    public void InitFullSkill(string name, int id, int level, Texture icon,string bgname,string bgframename)
    {
        this.Id = id;
        // The level appears twice. For example, a skill at level 10 reads name (10/10).
        Title.text = name +" (" + level + "/" + level + ")";
        Icon.mainTexture = icon;
        Bg.spriteName = bgname;
        BgFrame.spriteName = bgframename;
        // Looks through every skill row for a matching id and level. The raw bonus number is shown
        // first, and showAddition replaces it when a bonus id is set. A bonus id of -1 stops the
        // method and keeps the raw number.
        for (int i = 0; i <= ExlDataMgr.Skill.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Skill.GetRowByIndex(i);
            if (row != null && (int)row.GetRowField(ExlField_Skill.SkillID) == id && (int)row.GetRowField(ExlField_Skill.Skill_Lv) == level)
            {
                ThisRank.text = row.GetRowField(ExlField_Skill.BonusNum).ToString();                
                int boostid = (int)row.GetRowField(ExlField_Skill.BonusID);
                int boostnum = (int)row.GetRowField(ExlField_Skill.BonusNum);
                if (boostid == -1)
                {
                    return;
                }
                showAddition(boostid, boostnum);
            }
        }
    }

    void showAddition(int id, int num)
    {
        int type = ExlField_RoleBoosts.GetValueType(id);

        // Bonus types other than value or percentage leave the raw number shown.
        if(type == (int)TypesOfAdd.value)
        {
            ThisRank.text = ExlField_RoleBoosts.GetBoostsName(id) + " " + GameCoinUtil.ToQianFenHaoString(num);
        }
        else if(type == (int)TypesOfAdd.Percentage)
        {
            // num / 100 is integer division, so 1550 shows as 15%.
            ThisRank.text = ExlField_RoleBoosts.GetBoostsName(id) + " " + num / 100 + "%";
        }
    }

    

    public void ClickIcon()
    {
        // The tip is read again from the skill type table on every press, using the id stored by
        // InitFullSkill.
        AllDesTip = ExlField_SkillType.GetTips(Id);
        AllDesTitle = ExlField_SkillType.GetSkillName(Id);
        DesTipMgr.OnenTip(AllDesTitle,AllDesTip, this.gameObject, new Vector3(80,-30,0), true, true);
    }

    public void ClickIconUp()
    {
        DesTipMgr.CloseTip();
    }

	public void ClickClose(){
		WorldUIMain.Instance.CloseUIWindow ();
	}
}
