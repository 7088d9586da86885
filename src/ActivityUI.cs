using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The events screen: one ActivityItem card an event kind (Event table Object 1 to 3; 3 is the
/// alliance's), made from ItemTemplate. A kind shows the event of the current activity hour
/// (StartHour included, OverHour not), counting down to its end; when none of its events runs,
/// the one that starts next, counting down to its start. A card whose countdown ran out asks for
/// refresh.
/// </summary>
public class ActivityUI : MonoBehaviour
{
    public UIGrid EventGrid;
    public GameObject ItemTemplate;

    public void InitEvent()
    {
        refresh();
    }

    /// <summary>
    /// Builds the cards again (an event's countdown ran out).
    /// </summary>
    public void refresh()
    {
        NGUITools.ClearChildren(EventGrid.transform);
        int hour = Game.ActivityMgr.GetTime(GameTime.CurActivityTime);
        for (int objectType = 1; objectType <= 3; objectType++)
        {
            ExlRow running = null;
            ExlRow next = null;
            int nextStart = 0;
            for (int i = 0; i < ExlDataMgr.Event.GetRowCount(); i++)
            {
                ExlRow line = ExlDataMgr.Event.GetRowByIndex(i);
                if ((int)line.GetRowField(ExlField_Event.Object) != objectType)
                {
                    continue;
                }
                int start = (int)line.GetRowField(ExlField_Event.StartHour);
                if (hour >= start && hour < (int)line.GetRowField(ExlField_Event.OverHour))
                {
                    running = line;
                    break;
                }
                // Hours until it starts: later today, or tomorrow.
                int wait = start > hour ? start - hour : start + 24 - hour;
                if (next == null || wait < nextStart)
                {
                    next = line;
                    nextStart = wait;
                }
            }
            GameObject card = NGUITools.AddChild(EventGrid.gameObject, ItemTemplate);
            card.name = "Item" + objectType;
            card.SetActive(true);
            ActivityItem item = card.GetComponent<ActivityItem>();
            item.Parent = gameObject;
            if (running != null)
            {
                item.InitActivityItem(running, objectType, true, (int)running.GetRowField(ExlField_Event.OverHour) * 3600, (int)running.GetRowField(ExlField_Event.EventType));
            }
            else if (next != null)
            {
                // The start in seconds of the day; past midnight it counts on from 86400.
                int start = (int)next.GetRowField(ExlField_Event.StartHour) * 3600;
                if (start <= Game.ActivityMgr.GetTime(GameTime.CurTime))
                {
                    start += 86400;
                }
                item.InitActivityItem(next, objectType, false, start, (int)next.GetRowField(ExlField_Event.EventType));
            }
            else
            {
                item.SetDisable();
            }
        }
        EventGrid.Reposition();
    }
}
