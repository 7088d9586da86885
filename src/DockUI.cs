using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// The dock: the player's fleet formations, one row each (DockFormationlist, made from
/// FormationPrefab under FormationGrid), and the repair page for damaged ships.
/// </summary>
public class DockUI : MonoBehaviour
{
    /// <summary>
    /// Set while the player's first peace shield holds (answered by the server when a formation
    /// window opens); no formation may be sent out meanwhile without a warning.
    /// </summary>
    public static bool IsFristPeaceTime;

    public GameObject FormationPage;
    public GameObject RepairPage;
    public UIGrid FormationGrid;
    public GameObject FormationPrefab;

    public S2CBuildingInfo Dock;
    public List<DockFormationlist> Rows = new List<DockFormationlist>();

    /// <summary>
    /// Opens the formation page of the dock building, under the building title (its close).
    /// </summary>
    public void Init(S2CBuildingInfo dock)
    {
        Dock = dock;
        BuildingWindow.AddTitle(gameObject, dock);
        FormationPage.SetActive(true);
        RepairPage.SetActive(false);
        NGUITools.ClearChildren(FormationGrid.transform);
        Rows.Clear();
        int index = 0;
        foreach (S2CWarShipFormation formation in Game.DockMgr.WarShipFormation)
        {
            DockFormationlist row = NGUITools.AddChild(FormationGrid.gameObject, FormationPrefab).GetComponent<DockFormationlist>();
            row.InitFormationList(formation, index, true);
            Rows.Add(row);
            index++;
        }
        FormationGrid.Reposition();
    }

    /// <summary>
    /// Opens the window of one formation.
    /// </summary>
    public void OpenDetail(int formationId)
    {
        S2CWarShipFormation formation = Game.DockMgr.GetFormation(formationId);
        if (formation == null)
        {
            return;
        }
        GameObject window = WorldUIMain.Instance.OpenWindows("Prefabs/Dock/DockFormationInfo", false);
        window.GetComponent<DockFormationInfo>().InitFormationInfo(formation, formationId, false, false);
    }

    /// <summary>
    /// Opens the alert layout: whether every formation goes out when the city is attacked, and
    /// whether the alert formation defends by itself.
    /// </summary>
    public void OpenAlert()
    {
        WorldUIMain.Instance.OpenUIWindow("Prefabs/Dock/DockAlertLayOut");
    }

    /// <summary>
    /// Shows the repair page instead of the formations.
    /// </summary>
    public void OpenRepair()
    {
        FormationPage.SetActive(false);
        RepairPage.SetActive(true);
    }
}
