/*
 * Builds a scrolling list of text rows inside Grid from prefabs. Each public Set call gets a
 * prefab (loaded once per path and cached), adds an instance under Grid, fills its labels in
 * hierarchy order, then passes it to SetDragObj. SetDragObj hooks the row to the scroll view,
 * names it from a running counter and re-lays out the table. The cache lives as long as this
 * component and is emptied on destroy.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class CmWinMainUI : MonoBehaviour
{
    public const string CmWinKeyOneCt = "Prefabs/CommonWindowPrefab/CmWinKeyOneCt";
    public const string CmWinKeyTwoCt = "Prefabs/CommonWindowPrefab/CmWinKeyTwoCt"; 
    public const string CmWinValOneCt = "Prefabs/CommonWindowPrefab/CmWinValOneCt";
    public const string CmWinValTwoCt = "Prefabs/CommonWindowPrefab/CmWinValTwoCt"; 
    public const string CmWinValTwoCtLeft0 = "Prefabs/CommonWindowPrefab/CmWinValTwoLeft(0)"; 
    public const string CmWinValTwoCtLineD = "Prefabs/CommonWindowPrefab/CmWinValTwoCtLineD";
    public const string CmWinValTwoCtLineU = "Prefabs/CommonWindowPrefab/CmWinValTwoCtLineU";

    public GameObject Grid;
    public UILabel Title;    
    /// <summary>
    /// Keyed by resource path. GetPrefab fills it lazily and OnDestroy clears it.
    /// </summary>
    Dictionary<string, GameObject> cachedItemPrefabList = new Dictionary<string, GameObject>();
 
    /// <summary>
    /// Suffix for row names, so the first row is named CmWinItem100, the next CmWinItem101, and so
    /// on in creation order.
    /// </summary>
    int index = 100;

    void Start()
    {
        // The scroll view is Grid's parent. Repositioning late lets rows added before the first
        // frame be laid out.
        Grid.transform.parent.GetComponent<UIScrollView>().RepositionLate();
    }

    /// <summary>
    /// Returns the cached prefab on a hit. On a miss it loads through GameAssetCache and stores the
    /// result, so each path is loaded once per instance.
    /// </summary>
    GameObject GetPrefab(string name)
    {
       GameObject prefab=null;
        if (cachedItemPrefabList.TryGetValue(name, out prefab))
        {
            return prefab;
        }
        prefab = (GameObject)GameAssetCache.LoadPrefab(name, false);
        cachedItemPrefabList.Add(name, prefab);
        return prefab;
    }
    void OnDestroy()
    {
            cachedItemPrefabList.Clear();
    }

    /// <summary>
    /// Needs a UIDragScrollView on the row, because it is linked to Grid's parent scroll view so
    /// that dragging on a row scrolls the list. Repositioning the UITable after each add places the
    /// new row under the earlier ones.
    /// </summary>
    void SetDragObj(GameObject go)
    {
        UILabel[] tt = go.GetComponentsInChildren<UILabel>();
        UIDragScrollView drag = go.GetComponent<UIDragScrollView>();
        drag.scrollView = Grid.transform.parent.GetComponent<UIScrollView>();
        go.name = "CmWinItem" + index;
        index++;
        Grid.GetComponent<UITable>().Reposition();
    }

    public void SetTitle(string val)
    {
        Title.text = val;        
    }
    public void SetCmWinKeyOneCt(string val0)
    {
        GameObject CmWinKeyOneCtP = GetPrefab(CmWinKeyOneCt);
        // NGUITools.AddChild instantiates the prefab as a child of Grid.
        GameObject KeyOneCColor = NGUITools.AddChild(Grid, CmWinKeyOneCtP);

        UILabel lab0 = KeyOneCColor.GetComponentInChildren<UILabel>();
        lab0.text = val0;
        SetDragObj(KeyOneCColor);
    }
    public void SetCmWinKeyTwoCt(string val0,string val1)
    {
        GameObject CmWinKeyTwoCtP = GetPrefab(CmWinKeyTwoCt);
        GameObject KeyTwoC = NGUITools.AddChild(Grid, CmWinKeyTwoCtP);

        // Labels come in hierarchy order, so the prefab's first label gets val0 and the second
        // gets val1. The prefab must hold at least two labels.
        UILabel[] lab = KeyTwoC.GetComponentsInChildren<UILabel>();
        lab[0].text = val0;
        lab[1].text = val1;
        SetDragObj(KeyTwoC);
    }
    public void SetCmWinValOneCt(string val0)
    {
        GameObject CmWinValOneCtP = GetPrefab(CmWinValOneCt);
        GameObject ValOneC = NGUITools.AddChild(Grid, CmWinValOneCtP);

        UILabel lab0 = ValOneC.GetComponentInChildren<UILabel>();
        lab0.text = val0;
        SetDragObj(ValOneC);
    }

    public void SetCmWinValTwoCtLeft0(string val0,string val1)
    {
        GameObject CmWinValTwoCtP = GetPrefab(CmWinValTwoCt);
        GameObject ValTwoC = NGUITools.AddChild(Grid, CmWinValTwoCtP);

        UILabel[] lab = ValTwoC.GetComponentsInChildren<UILabel>();
        lab[0].text = val0;
        lab[1].text = val1;
        SetDragObj(ValTwoC);
    }

    public void SetCmWinValTwoCt(string val0,string val1)
    {
        GameObject CmWinValTwoCtP =GetPrefab(CmWinValTwoCt);
        GameObject ValTwoC = NGUITools.AddChild(Grid, CmWinValTwoCtP);

        UILabel[] lab = ValTwoC.GetComponentsInChildren<UILabel>();
        lab[0].text = val0;
        lab[1].text = val1;
        SetDragObj(ValTwoC);
    }
    public void SetCmWinValTwoCtLineD(string val0, string val1)
    {
        GameObject CmWinValTwoCtP = GetPrefab(CmWinValTwoCt);
        GameObject ValTwoC = NGUITools.AddChild(Grid, CmWinValTwoCtP);

        UILabel[] lab = ValTwoC.GetComponentsInChildren<UILabel>();
        lab[0].text = val0;
        lab[1].text = val1;

        SetDragObj(ValTwoC);
    }
    public void SetCmWinValTwoCtLineU(string val0, string val1)
    {
        GameObject CmWinValTwoCtP = GetPrefab(CmWinValTwoCt);
        GameObject ValTwoC = NGUITools.AddChild(Grid, CmWinValTwoCtP);

        UILabel[] lab = ValTwoC.GetComponentsInChildren<UILabel>();
        lab[0].text = val0;
        lab[1].text = val1;

        SetDragObj(ValTwoC);
    }
}
