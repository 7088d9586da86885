/*
 * Shows one name and one value on an alternating background as a row of the attribute screens.
 * InitRoleAttrbuteList fills it from a stats row (type 1) or a boost row (types 2 and 3),
 * IntiRolePlayer from a building upgrade row, and InitUserRanking from a ranking entry. Each of
 * them picks the background by the parity of the index it receives.
 */
using System;
using UnityEngine;

/// <summary>
/// 属性列表预制
/// </summary>
public class RoleAttrbuteList : MonoBehaviour {
    public UILabel AttrbuteName;
    public UILabel AttrbuteNum;
    public UISprite AttrbuteBg;
    public GameObject BgSpr;
    void Start () {
    }

    /// <summary>
    /// 初始化列表 
    /// </summary>
    public void InitRoleAttrbuteList(ExlRow line,int Index,int Type)
    {
        // Even indexes get "TY-xinxishensedi" and odd ones "TY-gonggongdi", so consecutive indexes
        // alternate.
        if (Index % 2 == 0)
        {
            AttrbuteBg.spriteName = "TY-xinxishensedi";
        }
        else
        {
            AttrbuteBg.spriteName = "TY-gonggongdi";
        }

        if (Type == 1)
        {
            AttrbuteName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_RoleStats.StatsName).ToString());
            int StatsType = (int)line.GetRowField(ExlField_RoleStats.StatsType);
            int OtherType =(int)line.GetRowField(ExlField_RoleStats.OtherType);
            int StatsID = (int)line.GetRowField(ExlField_RoleStats.StatsID);
            // StatsType 2 leaves the value label unchanged.
            if (StatsType == 2)
            {
            }
            else
            {
                // Win rate is RoleData[1] over RoleData[1]+RoleData[2], as a rounded percent; e.g.
                // 3 and 1 give 0.75, shown as "75%". A zero total shows "0" instead of dividing.
                if (StatsID == 7)//胜率
                {
                    if ((Game.Instance.RoleData[1] + Game.Instance.RoleData[2]) == 0)
                    {
                        AttrbuteNum.text = "0";
                    }
                    else
                    {
                        AttrbuteNum.text = (Mathf.Round(((1f * Game.Instance.RoleData[1]) / (1f * (Game.Instance.RoleData[1] + Game.Instance.RoleData[2]))) * 100f)).ToString() + "%";
                    }
                }
                else if (StatsID == 13)//战斗力
                {
                    // Ratio of RoleData[9]+[10] to RoleData[11]+[12], rounded to two decimals;
                    // e.g. 5 and 2 give "2.5". A zero denominator shows "1".
                    if ((Game.Instance.RoleData[11] + Game.Instance.RoleData[12]) == 0)
                    {
                        AttrbuteNum.text = "1";
                    }
                    else
                    {
                        AttrbuteNum.text = Math.Round((1f * ((Game.Instance.RoleData[9] + Game.Instance.RoleData[10])) / ((Game.Instance.RoleData[11] + Game.Instance.RoleData[12]))), 2).ToString();
                    }
                }
                else
                {
                    // Any other stat reads RoleData directly at its StatsID.
                    AttrbuteNum.text = Game.Instance.RoleData[StatsID].ToQianFenHaoString();
                }
            }
        }
        else if (Type == 2)
        {
            AttrbuteName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_RoleBoosts.BoostsName).ToString());
            int BoostsId = (int)line.GetRowField(ExlField_RoleBoosts.ID);
            int ValueType = (int)line.GetRowField(ExlField_RoleBoosts.ValueType);
            // ValueType 0 shows the boost total as it is. Any other type treats it as hundredths,
            // e.g. 1250 becomes 12.5, which is passed to Tofraction with a "%" added.
            if (ValueType == 0)
            {
                AttrbuteNum.text = RoleAttrbuteNum(BoostsId).ToQianFenHaoString();
            }
            else
            {
                AttrbuteNum.text = ((RoleAttrbuteNum(BoostsId)) / 100f).Tofraction() + "%";
            }
        }
        else if (Type == 3)
        {
            AttrbuteName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_RoleBoosts.BoostsName).ToString());
            int BoostsId = (int)line.GetRowField(ExlField_RoleBoosts.ID);
            int ValueType = (int)line.GetRowField(ExlField_RoleBoosts.ValueType);
            if (ValueType == 0)
            {
                AttrbuteNum.text = HeroBoostsNum(BoostsId).ToQianFenHaoString();
            }
            else
            {
                AttrbuteNum.text = ((HeroBoostsNum(BoostsId)) / 100f).Tofraction() + "%";
            }
        }
    }
    /// <summary>
    /// Odd indexes use sprite "a0" here, and the background is skipped when AttrbuteBg is null. The
    /// name joins recDesc, a text entry and the row's level; the value is field 16 of the row
    /// parsed as an integer, followed by another text entry.
    /// </summary>
    public void IntiRolePlayer(ExlRow line, int Index, string recDesc)
    {
        if (Index % 2 == 0)
        {
            if (AttrbuteBg != null)
                AttrbuteBg.spriteName = "TY-xinxishensedi";
        }
        else
        {
            if (AttrbuteBg != null)
                AttrbuteBg.spriteName = "a0";
        }
        AttrbuteName.text = recDesc + " " + ExlDataMgr.GetText(2000051) + line.GetRowField(ExlField_BuildingUpgradeCommon.Level).ToString();
        AttrbuteNum.text = int.Parse(line.GetRowField(16).ToString()).ToQianFenHaoString() + ExlDataMgr.GetText(2000198);
    }
    /// <summary>
    /// With flag set, value is shown plus one, e.g. 0 shows "1". Without it, a fixed text replaces
    /// the number and value is ignored. The background follows the same parity rule, skipped when
    /// AttrbuteBg is null.
    /// </summary>
    public void InitUserRanking(ExlRow row, int index, int value, bool flag = false)
    {
        if (index % 2 == 0)
        {
            if (AttrbuteBg != null)
                AttrbuteBg.spriteName = "TY-xinxishensedi";
        }
        else
        {
            if (AttrbuteBg != null)
                AttrbuteBg.spriteName = "TY-gonggongdi";
        }
        AttrbuteName.text = ExlField_Stats.GetNameByStatsID(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()));
        if (flag)
        {
            AttrbuteNum.text = (value + 1).ToString();
        }
        else
        {
            AttrbuteNum.text = ExlDataMgr.GetText(3405);
        }
        
    }
    private int RoleAttrbuteNum(int id)
    {
        return Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(id);
    }
    private int HeroBoostsNum(int boostsId)
    {
        return Game.RoleBoostsMgr.GetHeroAndEquipmentBoost(boostsId);
    }
}
