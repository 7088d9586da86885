/*
 * Lists the rank rewards for one object type. Awake caches the UITable and the reward item prefab,
 * so it must run before InitEventRewardInformation. That method scans every RankReward row, adds
 * an ActivityRewardItem child for each row whose Object matches ob, and links each child's drag to
 * the scroll view. Table and scroll view then reposition.
 */
using UnityEngine;
using net_pb;
using System;

public class ActivityRewardInformation : MonoBehaviour
{

    public GameObject TableOb;
    public UIScrollView scrollview;
    private UITable table;
    private GameObject eventitem;
    // Use this for initialization
    void Awake()
    {
        table = TableOb.GetComponent<UITable>();
        eventitem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityRewardItem", false);
    }

    void Start()
    {
    }

    public void InitEventRewardInformation(int ob)
    {
        // The loop also requests the index equal to the row count; null rows are skipped.
        for (int i = 0; i <= ExlDataMgr.RankReward.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.RankReward.GetRowByIndex(i);
            if (line != null)
            {
                if ((int)line.GetRowField(ExlField_RankReward.Object) == ob)
                {
                    GameObject go = NGUITools.AddChild(TableOb, eventitem);
                    // Names use the row index zero-padded to two digits, so row 7 gives Item07 and
                    // row 12 gives Item12, with gaps wherever rows of other object types sit
                    // between.
                    if (i < 10)
                    {
                        go.name = "Item0" + i;
                    }
                    else
                    {
                        go.name = "Item" + i;
                    }

                    UIDragScrollView dragscroll = go.GetComponent<UIDragScrollView>();
                    dragscroll.scrollView = scrollview;
                    ActivityRewardItem item = go.GetComponent<ActivityRewardItem>();
                    item.Init(line);
                }
            }
        }
        table.RepositionLate();
        scrollview.RepositionLate();
    }
}
