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

    /// <summary>
    /// Shows the repair page instead of the formations.
    /// </summary>
    public void OpenRepair()
    {
        FormationPage.SetActive(false);
        RepairPage.SetActive(true);
    }
}
