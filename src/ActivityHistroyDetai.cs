/*
 * Builds an event history list under RanktableOb from an S2CEventRecords message. For each record
 * it adds a title row, then, for object types 1 to 3, one row per ranker numbered from 1; for any
 * other type only the title is added. Every row is an instance of the prefab loaded in Awake, so
 * Awake must run before InitHistroyDetail. Rows are named "histroy" plus a running counter, and
 * the UITable repositions once all of them have been added.
 */
using UnityEngine;
using net_pb;

public class ActivityHistroyDetai : MonoBehaviour
{

    public UILabel title;
    public GameObject RanktableOb;
    private GameObject histroyItem;
    int curEventObjType;
    /// <summary>
    /// Awake resets this to 0 before use. It only keeps child names distinct and is not reset
    /// between calls, so repeated calls keep counting up.
    /// </summary>
    int index = 100;
    // Use this for initialization
    void Awake()
    {
        index = 0;
        histroyItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityHistroyItem", false);
    }

    void Start()
    {
    }

    public void InitHistroyDetail(int eventType, S2CEventRecords info)
    {
        curEventObjType = eventType;
        for (int i = 0; i < info.record.Count; i++)
        {
            GameObject h = NGUITools.AddChild(RanktableOb, histroyItem);
            h.name = "histroy" + index;
            ActivityHistroyItem hs = h.GetComponent<ActivityHistroyItem>();
            // The event info row is found by activity type and event type; when none exists, the
            // title name stays empty.
            ExlRow line = ExlField_EventInfo.GetEventInfoLine(info.record[i].activity_type, info.record[i].event_type);
            GameDebug.Log("info.record[i].activity_type," + info.record[i].activity_type + ",  info.record[i].event_type" + info.record[i].event_type, "MyDebug=");
            string name = string.Empty;
            if (line != null)
            {
                name = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_EventInfo.Name).ToString());
            }
            hs.InitHistroyTitle(name, info.record[i].event_time);
            index++;
            ShowHistroy(info.record[i]);
        }
        // The layout is deferred until all rows exist.
        RanktableOb.GetComponent<UITable>().RepositionLate();
    }

    private void ShowHistroy(S2CEventRecord record)
    {
        // Ranks restart at 1 for each record.
        int order = 1;
        switch (curEventObjType)
        {
            // Cases 1, 2 and 3 build rows the same way and pass the type through; case 4 and
            // unlisted types add no ranker rows.
            case 1:
                foreach (PBRanker vl in record.ranking)
                {
                    GameObject h = NGUITools.AddChild(RanktableOb, histroyItem);
                    h.name = "histroy" + index;
                    ActivityHistroyItem hs = h.GetComponent<ActivityHistroyItem>();
                    hs.InitHistroyItem(order, vl, curEventObjType, false);
                    index++;
                    order++;
                }
                break;
            case 2:
                foreach (PBRanker vl in record.ranking)
                {
                    GameObject h = NGUITools.AddChild(RanktableOb, histroyItem);
                    h.name = "histroy" + index;
                    ActivityHistroyItem hs = h.GetComponent<ActivityHistroyItem>();
                    hs.InitHistroyItem(order, vl, curEventObjType, false);
                    index++;
                    order++;
                }
                break;
            case 3:
                foreach (PBRanker vl in record.ranking)
                {
                    GameObject h = NGUITools.AddChild(RanktableOb, histroyItem);
                    h.name = "histroy" + index;
                    ActivityHistroyItem hs = h.GetComponent<ActivityHistroyItem>();
                    hs.InitHistroyItem(order, vl, curEventObjType, false);
                    index++;
                    order++;
                }
                break;
            case 4:
                break;
        }
    }
}
