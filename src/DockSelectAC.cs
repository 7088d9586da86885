using net_pb;
using UnityEngine;

/// <summary>
/// Picks the carrier that leads a formation: one row a carrier of the player (from RowTemplate,
/// Name and Level labels and a Selected mark on the one leading it now).
/// </summary>
public class DockSelectAC : MonoBehaviour
{
    public UIGrid CarrierGrid;
    public GameObject RowTemplate;

    /// <summary>
    /// The formation window that opened the picker, the formation, and the carrier leading it
    /// now (its produce id; -9999 when there is no formation yet).
    /// </summary>
    public MonoBehaviour FormationWindow;
    public S2CWarShipFormation Formation;
    public int ProduceId;

    public void InitSelectAC(MonoBehaviour formationWindow, S2CWarShipFormation formation, int produceId)
    {
        FormationWindow = formationWindow;
        Formation = formation;
        ProduceId = produceId;
        NGUITools.ClearChildren(CarrierGrid.transform);
        foreach (S2CAirCraftCarrier carrier in Game.CVMgr.CVInfoList)
        {
            GameObject row = NGUITools.AddChild(CarrierGrid.gameObject, RowTemplate);
            row.SetActive(true);
            row.transform.Find("Name").GetComponent<UILabel>().text = ExlField_CVData.GetName(carrier.infoId);
            row.transform.Find("Level").GetComponent<UILabel>().text = carrier.level.ToString();
            row.transform.Find("Selected").gameObject.SetActive(carrier.produceId == produceId);
        }
        CarrierGrid.Reposition();
    }
}
