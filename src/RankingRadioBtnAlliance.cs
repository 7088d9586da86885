/*
 * Builds the alliance ranking category list each time the tab is enabled. It uses the Stats rows
 * whose Alliance_Rank field is 1 and the data already cached in RankingMgr.allianceDict. A
 * category with no cached entry gets a placeholder row.
 */
using UnityEngine;

public class RankingRadioBtnAlliance : MonoBehaviour
{
    public UITable table;
    private GameObject itemPrefab;
    private UIScrollView view;
    private int index = 1000;
    private void Awake()
    {
        itemPrefab = GameAssetCache.LoadPrefab("Prefabs/Ranking/RankingItem") as GameObject;
        // The scroll view is looked up on the grandparent; if there is none, view stays null and
        // its repositioning is skipped.
        view = transform.parent.parent.GetComponent<UIScrollView>();
    }

    void OnEnable()
    {
        // Row names restart at Item0 on every enable, so the initial value of 1000 never appears
        // in a name.
        index = 0;
        NGUITools.ClearChildren(table.transform);
        ExlRow row = null;

        for (var i = 0; i < ExlDataMgr.Stats.GetRowCount(); i++)
        {
            row = ExlDataMgr.Stats.GetRowByIndex(i);
            // int.Parse throws if a Stats field does not hold an integer.
            if (row != null && int.Parse(row.GetRowField(ExlField_Stats.Alliance_Rank).ToString()).Equals(1))
            {
                if (Game.RankingMgr.allianceDict.ContainsKey(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString())))
                {
                    var obj = SetObjName(NGUITools.AddChild(table.gameObject, itemPrefab));
                    // Type 2 puts RankingDetailClick in alliance mode.
                    obj.GetComponent<RankingDetailClick>().Init(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()), Game.RankingMgr.allianceDict[int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString())], 2);
                }
                else
                {
                    var obj = SetObjName(NGUITools.AddChild(table.gameObject, itemPrefab));
                    obj.GetComponent<RankingDetailClick>().Init(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()), null, 2);
                }
            }
        }
        table.Reposition();
        if (view != null)
        {
            view.RepositionLate();
        }
    }
    GameObject SetObjName(GameObject obj)
    {
        obj.name = "Item"+index;
        index++;
        return obj;
    }
}
