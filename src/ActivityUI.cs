using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The events screen: one row an event kind (the first Event table row of each object type 1 to
/// 3; type 3 is the alliance's), from RowTemplate (Name and State labels): its name and whether
/// it runs in the current activity hour (StartHour included, OverHour not).
/// </summary>
public class ActivityUI : MonoBehaviour
{
    public const int RunningTextId = 2699;
    public const int WaitingTextId = 2698;

    public UIGrid EventGrid;
    public GameObject RowTemplate;

    public List<ExlRow> Events = new List<ExlRow>();

    public void InitEvent()
    {
        refresh();
    }

    /// <summary>
    /// Builds the rows again (an event's countdown ran out).
    /// </summary>
    public void refresh()
    {
        Events.Clear();
        NGUITools.ClearChildren(EventGrid.transform);
        int hour = Game.ActivityMgr.GetTime(GameTime.CurActivityTime);
        HashSet<int> shown = new HashSet<int>();
        for (int i = 0; i < ExlDataMgr.Event.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.Event.GetRowByIndex(i);
            int objectType = (int)line.GetRowField(ExlField_Event.Object);
            if (objectType > 3 || !shown.Add(objectType))
            {
                continue;
            }
            Events.Add(line);
            int eventType = (int)line.GetRowField(ExlField_Event.EventType);
            bool running = hour >= (int)line.GetRowField(ExlField_Event.StartHour) && hour < (int)line.GetRowField(ExlField_Event.OverHour);
            GameObject row = NGUITools.AddChild(EventGrid.gameObject, RowTemplate);
            row.SetActive(true);
            ExlRow info = ExlField_EventInfo.GetEventInfoLine(objectType, eventType);
            row.transform.Find("Name").GetComponent<UILabel>().text = info == null ? string.Empty : ExlDataMgr.GetTranslation(info.GetRowField(ExlField_EventInfo.Name).ToString());
            row.transform.Find("State").GetComponent<UILabel>().text = ExlDataMgr.GetText(running ? RunningTextId : WaitingTextId);
        }
        EventGrid.Reposition();
    }
}
