using net_pb;
using UnityEngine;

/// <summary>
/// One row of the defence list of a base: the defending carrier, the fleet prepared to defend,
/// or a march sent there as support. The window adds the rows' ship counts to its total line:
/// rows with a carrier count as defence, the others as reinforcement.
/// </summary>
public class HallRallyItemList : MonoBehaviour
{
    public UITexture Icon;
    public UILabel NameLab;
    public UILabel NumLab;

    /// <summary>Ships in this row.</summary>
    public int AllShipsNum;
    /// <summary>Whether the row's fleet comes with a carrier.</summary>
    public bool ContainAC;
    /// <summary>Ships in the prepared fleet (the prepare row only).</summary>
    public int PrepareNum;

    /// <summary>
    /// The base's own carrier: it fills its six slots with as many ships as it commands.
    /// </summary>
    public void InitDefender(S2CDefendWarshipFormation defender)
    {
        S2CAirCraftCarrier cv = defender.aircraftCarrier;
        ContainAC = cv != null;
        PrepareNum = 0;
        AllShipsNum = cv == null ? 0 : ExlField_CVData.GetCommandRealValue(cv.infoId, cv.level) * 6;
        if (Icon != null && cv != null) Icon.mainTexture = GameAssetCache.LoadTexture(ExlField_CVData.GetHeadRes(cv.infoId));
        if (NameLab != null) NameLab.text = cv == null ? string.Empty : ExlField_CVData.GetName(cv.infoId) + " " + ExlDataMgr.GetText(2000051) + cv.level;
        if (NumLab != null) NumLab.text = GameCoinUtil.ToQianFenHaoString(AllShipsNum);
    }

    /// <summary>
    /// The fleet prepared to defend: its room is the prepare capacity (six slots).
    /// The messages carry no count of prepared ships yet, so none are counted.
    /// </summary>
    public void InitPrepare(S2CDefendWarshipFormation defender)
    {
        ContainAC = false;
        AllShipsNum = 0;
        PrepareNum = 0;
        if (NameLab != null) NameLab.text = string.Empty;
        if (NumLab != null) NumLab.text = PrepareNum + "/" + GameCoinUtil.ToQianFenHaoString(defender.prepareCapacity * 6);
    }

    /// <summary>
    /// A march stationed here in support: who sent it and how many it carries. A march that went
    /// with a fleet (formation) brings that fleet's carrier.
    /// </summary>
    public void InitSupportedMarch(PBMarchInfo march)
    {
        ContainAC = march.formationId > 0;
        PrepareNum = 0;
        AllShipsNum = march.getCount;
        if (NameLab != null)
        {
            string tag = string.IsNullOrEmpty(march.originAllianceTag) ? string.Empty : "(" + march.originAllianceTag + ")";
            NameLab.text = tag + march.heroName;
        }
        if (NumLab != null) NumLab.text = GameCoinUtil.ToQianFenHaoString(AllShipsNum);
    }
}
