/*
 * Builds the player ranking category list, but only when OnS2CRankingEvt fires while this tab is
 * enabled, not when the tab opens. The handler closes the loading indicator and clears the table.
 * It then adds one row for each Stats row whose If_Rank field is 1, filled from
 * RankingMgr.userDict, with a placeholder when the category has no entry.
 */
using UnityEngine;

public class RankingRadioBtnUser : MonoBehaviour {

    public UITable table;
    private GameObject itemPrefab; 
    private UIScrollView view;
    private int index = 1000;
	void Awake () {
        itemPrefab = GameAssetCache.LoadPrefab("Prefabs/Ranking/RankingItem") as GameObject;
        view = transform.parent.parent.GetComponent<UIScrollView>();
	}

    void OnEnable()
    {
		Game.Instance.OnS2CRankingEvt += Instance_OnS2CRankingEvt;
    }

	void Instance_OnS2CRankingEvt ()
	{
		LittleLoading.Close();
		
		// Row naming restarts at Item0 on each rebuild.
		index = 0;
		NGUITools.ClearChildren(table.transform);
		ExlRow row = null;
		for (var i = 0; i < ExlDataMgr.Stats.GetRowCount(); i++)
		{
			row = ExlDataMgr.Stats.GetRowByIndex(i);
			// int.Parse throws if the field does not hold an integer.
			if (row != null && int.Parse(row.GetRowField(ExlField_Stats.If_Rank).ToString()).Equals(1))
			{
				if (Game.RankingMgr.userDict.ContainsKey(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString())))
				{
					GameObject obj = NGUITools.AddChild(table.gameObject, itemPrefab);
					// Type 1 puts RankingDetailClick in player mode.
					obj.GetComponent<RankingDetailClick>().Init(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()), Game.RankingMgr.userDict[int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString())], 1);
					obj.name = "Item" + index;
					index++;
				}
				else
				{
					GameObject obj = NGUITools.AddChild(table.gameObject, itemPrefab);
					obj.GetComponent<RankingDetailClick>().Init(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()), null, 1);
					obj.name = "Item" + index;
					index++;
				}
			}
		}
		table.Reposition();
		if (view != null)
		{
			// Resets the scroll view after the table has been repositioned.
			view.ResetPosition();
		}
	}

    GameObject SetObjName(GameObject obj)
    {
        obj.name = "Item" + index;
        index++;
        return obj;
    }

    void OnDisable()
    {
		Game.Instance.OnS2CRankingEvt -= Instance_OnS2CRankingEvt;
    }
}
