using net_pb;
using UnityEngine;

/// <summary>
/// The alarm window: the marches seen heading for the city (watch tower entries of type 1), one
/// row each from RowTemplate (Name and Time labels: who comes, and the time until it arrives).
/// </summary>
public class DockRedLightAlert : MonoBehaviour
{
    public UIGrid AlertGrid;
    public GameObject RowTemplate;
    public UILabel CountLab;

    public void InitDockRedLightAlert()
    {
        NGUITools.ClearChildren(AlertGrid.transform);
        int count = 0;
        foreach (S2CWatchInfo watch in Game.MyMarchListMgr.WatchTowerInfoList)
        {
            if (watch.type != 1 || watch.hint == null)
            {
                continue;
            }
            GameObject row = NGUITools.AddChild(AlertGrid.gameObject, RowTemplate);
            row.SetActive(true);
            PBWatchMarch march = watch.hint.march;
            row.transform.Find("Name").GetComponent<UILabel>().text = march.owner;
            row.transform.Find("Time").GetComponent<UILabel>().text = ((int)(march.targetTime - march.currTime)).ToSmartTimeFormatString();
            count++;
        }
        CountLab.text = count.ToString();
        AlertGrid.Reposition();
    }
}
