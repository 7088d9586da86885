/*
 * Standalone boosts screen: Awake adds the small title bar, and Start builds one row for each
 * RoleBoosts row whose If_Show is exactly 1, instantiating the shared row prefab each time without
 * pooling. Each row is linked to the scroll view on the parent of BoostsParents so that dragging a
 * row scrolls the list, and is then initialised as a type 2 boost row.
 */
using System;
using UnityEngine;

/// <summary>
/// 城主加成界面
/// </summary>
public class RoleAttrbuteBoosts : MonoBehaviour {
    public GameObject BoostsParents;
    void Awake()
    {
        GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall") as GameObject;
        GameObject compare_instance = NGUITools.AddChild(this.gameObject, prefab) as GameObject;
        CommonUITitleSmall comitle = compare_instance.GetComponent<CommonUITitleSmall>();
        comitle.Init(ExlDataMgr.GetText(1556), 0, false);
    }
    void Start()
    {
        InitRoleAttrbuteBoosts();
    }

    void Update()
    {

    }
    void InitRoleAttrbuteBoosts()
    {
        GameObject attListPrefab = GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbuteList") as GameObject;
        ExlRow pLine = null;
        // Counts only the rows shown, starting at 1, so it drives both the name suffix and the
        // alternating background; e.g. the second shown row with BoostType 4 is named "Boosts402".
        int Index = 1;
        for (int i = 0; i <= ExlDataMgr.RoleBoosts.GetRowCount(); i++)
        {
            pLine = ExlDataMgr.RoleBoosts.GetRowByIndex(i);
            if (pLine != null)
            {
                int If = (int)pLine.GetRowField(ExlField_RoleBoosts.If_Show);
                if (If == 1)
                {
                    int BoostsType = (int)pLine.GetRowField(ExlField_RoleBoosts.BoostType);
                    GameObject instance = NGUITools.AddChild(this.BoostsParents, attListPrefab);
                    instance.name = "Boosts" + BoostsType.ToString() + string.Format("{0:d2}", Index);
                    UIDragScrollView onDragScrollView = instance.GetComponent<UIDragScrollView>();//条目滚动
                    onDragScrollView.scrollView = this.BoostsParents.transform.parent.gameObject.GetComponent<UIScrollView>();
                    RoleAttrbuteList item = instance.GetComponent<RoleAttrbuteList>();
                    item.InitRoleAttrbuteList(pLine, Index, 2);
                    ++Index;
                }
            }
        }
        BoostsParents.gameObject.GetComponent<UITable>().Reposition();
    }
}
