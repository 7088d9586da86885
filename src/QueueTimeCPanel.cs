using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// The detail panels that slide out of the fleet column, one a fleet button (the one after the
/// last fleet is the panel of marches without a fleet). A panel lists its marches with one
/// MarchQueueTimeList row each; a fleet at home shows only its state line.
/// </summary>
public class QueueTimeCPanel : MonoBehaviour
{
    public GameObject[] battlePanel;

    /// <summary>Per panel: the line saying what the fleet is doing.</summary>
    public UILabel[] StateLabs;

    /// <summary>
    /// A fleet at home (free, assembling, defending or repairing): no march rows.
    /// </summary>
    public void InitFree(S2CWarShipFormation formation, int index)
    {
        SetState(index, formation);
        ShowMarches(index, new List<PBMarchInfo>(), null);
    }

    /// <summary>
    /// Marches that went without a fleet, in the caller's order.
    /// </summary>
    public void InitMarch(List<PBMarchInfo> march, int index)
    {
        if (StateLabs != null && index < StateLabs.Length && StateLabs[index] != null)
            StateLabs[index].text = string.Empty;
        ShowMarches(index, march, null);
    }

    /// <summary>
    /// A fleet out on a march: the march it went on.
    /// </summary>
    public void InitGoOut(S2CWarShipFormation formation, int index)
    {
        SetState(index, formation);
        ShowMarches(index, MarchesOf(formation), formation);
    }

    /// <summary>
    /// A fleet in a rally: the rally march it belongs to.
    /// </summary>
    public void InitRally(S2CWarShipFormation formation, int index)
    {
        SetState(index, formation);
        ShowMarches(index, MarchesOf(formation), formation);
    }

    private static List<PBMarchInfo> MarchesOf(S2CWarShipFormation formation)
    {
        List<PBMarchInfo> list = new List<PBMarchInfo>();
        foreach (KeyValuePair<int, PBMarchInfo> kvp in Game.MyMarchListMgr.MyBattleMarchInfoList)
        {
            if (kvp.Value != null && kvp.Value.formationId == formation.formationId)
                list.Add(kvp.Value);
        }
        return list;
    }

    private void SetState(int index, S2CWarShipFormation formation)
    {
        if (StateLabs == null || index >= StateLabs.Length || StateLabs[index] == null) return;
        Game.DockMgr.GetState(formation.state, formation.formationId, StateLabs[index]);
    }

    /// <summary>
    /// Fills the panel's march rows in order; rows beyond the marches are hidden.
    /// </summary>
    private void ShowMarches(int index, List<PBMarchInfo> marches, S2CWarShipFormation formation)
    {
        if (battlePanel == null || index < 0 || index >= battlePanel.Length || battlePanel[index] == null) return;
        MarchQueueTimeList[] rows = battlePanel[index].GetComponentsInChildren<MarchQueueTimeList>(true);
        for (int i = 0; i < rows.Length; i++)
        {
            bool show = marches != null && i < marches.Count && marches[i] != null;
            rows[i].gameObject.SetActive(show);
            if (show)
                rows[i].InitQueueTimeMarchInfo(i, marches[i], index, formation);
        }
    }
}
