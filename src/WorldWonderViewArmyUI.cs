using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// The marches guarding the wonder: one row each (from RowTemplate: Name label), the commander.
/// </summary>
public class WorldWonderViewArmyUI : MonoBehaviour
{
    public UIGrid MarchGrid;
    public GameObject RowTemplate;

    public List<PBMarchInfo> Marches = new List<PBMarchInfo>();

    public void PlayerReinforcesSuccess(List<PBMarchInfo> marches)
    {
        Marches = marches;
        NGUITools.ClearChildren(MarchGrid.transform);
        foreach (PBMarchInfo march in marches)
        {
            GameObject row = NGUITools.AddChild(MarchGrid.gameObject, RowTemplate);
            row.SetActive(true);
            row.transform.Find("Name").GetComponent<UILabel>().text = march.heroName;
        }
        MarchGrid.Reposition();
    }
}
