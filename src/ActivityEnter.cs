/*
 * Drives the activity countdown label on a city building. Start groups EventData rows by
 * EventType, then Refresh walks the Event table. For object types 1 to 3 whose hour window
 * contains the current activity time and whose EventData rows match the game-start-day and power
 * ranges, it stores one ActivityEffectData per type in activitys. Update reads activitys every
 * frame: it hides the CityBuildingText when there are none, shows the countdown of a single entry,
 * or rotates between entries every DelayChangeTime seconds. EnterEvent asks for the server time,
 * and the ActivityServerTimes reply opens the activity UI.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;
using System;

/// <summary>
/// One running activity: its display name, its end time in the units of GetTime(GameTime.CurTime)
/// (OverHour times 3600), and the text ID that RefrushActivityName uses to reload the name.
/// </summary>
public class ActivityEffectData
{
    public string activityname;
    public double time;
    public int textID;
}
public class ActivityEnter : MonoBehaviour
{
    string activityName = string.Empty;

    /// <summary>
    /// Found in Start among the parent's children and null before then, so every use checks it
    /// first.
    /// </summary>
    CityBuildingText TimeLab;
    /// <summary>
    /// Seconds left on the shown activity; Update decrements it by real frame time and clamps it at
    /// zero.
    /// </summary>
    double myTime;
    /// <summary>
    /// Object types in the order Refresh added them; the rotation in Update cycles through this
    /// list.
    /// </summary>
    List<int> typeList = new List<int>();
    bool beginChange;
    /// <summary>
    /// Seconds of real time that each entry stays on the label while two or more activities run.
    /// </summary>
    public float DelayChangeTime = 20;
    float nextChangeTime;
    int objtype;
    /// <summary>
    /// EventData rows grouped by EventType, filled once in Start.
    /// </summary>
    Dictionary<int, List<ExlRow>> eventDatas = new Dictionary<int, List<ExlRow>>();
    long power;
    /// <summary>
    /// At most one entry per object type 1 to 3, rebuilt from scratch by every Refresh.
    /// </summary>
    Dictionary<int, ActivityEffectData> activitys;
    /// <summary>
    /// Next position in typeList for the rotation.
    /// </summary>
    int index = 0;
    float tweenTime;
    /// <summary>
    /// These three handlers follow the enable state, while UpdateActivity is tied to Start and
    /// OnDestroy, so Refresh still runs on that event while the object is disabled.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.ActivityServerTimes += this.OpenWindow;
        Singleton<Game>.Instance.OnS2CGameStartDaysEvt += this.Refresh;
        Singleton<Game>.Instance.RoleDataUpdateTo += this.PowerRefresh;
        // On the first enable this runs before Start has filled eventDatas, so any Refresh it
        // triggers finds no matching types; the Refresh at the end of Start fills activitys.
        PowerRefresh();
        RefrushActivityName();
    }
    // Use this for initialization
    void Start()
    {
        // Paired with the removal in OnDestroy, not in OnDisable.
        Singleton<Game>.Instance.UpdateActivity += this.Refresh;

        TimeLab = gameObject.transform.parent.GetComponentInChildren<CityBuildingText>();

        // Grouping has to finish before Refresh, which only considers Event rows whose EventType
        // has an entry here.
        for (int i = 0; i < ExlDataMgr.EventData.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.EventData.GetRowByIndex(i);
            int type = (int)line.GetRowField(ExlField_EventData.EventType);
            if (eventDatas.ContainsKey(type))
            {
                List<ExlRow> value = eventDatas[type];
                value.Add(line);
            }
            else
            {
                List<ExlRow> value = new List<ExlRow>();
                value.Add(line);
                eventDatas.Add(type, value);
            }
        }
        Refresh();
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.ActivityServerTimes -= this.OpenWindow;
        Singleton<Game>.Instance.OnS2CGameStartDaysEvt -= this.Refresh;
        Singleton<Game>.Instance.RoleDataUpdateTo -= this.PowerRefresh;
    }
    void OnDestroy()
    {
        Singleton<Game>.Instance.UpdateActivity -= this.Refresh;
    }
    /// <summary>
    /// Reloads each stored name from its textID and leaves the times untouched.
    /// </summary>
    void RefrushActivityName()
    {
        if (activitys != null && activitys.Count > 0)
        {
            foreach (KeyValuePair<int, ActivityEffectData> pair in activitys)
            {
                pair.Value.activityname = ExlDataMgr.GetText(pair.Value.textID);
            }
        }
    }
    void PowerRefresh()
    {
        // Refreshes only when the role-data entry keyed 32 exists and is at least 5000; smaller
        // values leave activitys as it is.
        if (Singleton<Game>.Instance.RoleData.ContainsKey(32))
        {
            long power = Singleton<Game>.Instance.RoleData[32];
            if (power >= 5000)
            {
                Refresh();
            }
        }
    }
    void Refresh()
    {
        activitys = new Dictionary<int, ActivityEffectData>();
        typeList.Clear();
        // endtime is checked against each row's StartHour/OverHour window, and countdown against
        // the config threshold further down.
        int endtime = Game.ActivityMgr.GetTime(GameTime.CurActivityTime);
        int countdown = Game.ActivityMgr.GetTime(GameTime.TimeNext);

        int timeGetPoint = int.Parse(ExlField_GameConfig.GetArg1(39).ToString()); //确定多久没进入活动结算

        // Null rows are skipped.
        for (int i = 0; i <= ExlDataMgr.Event.GetRowCount(); i++)
        {
            ExlRow Line = ExlDataMgr.Event.GetRowByIndex(i);
            if (Line != null)
            {
                objtype = (int)Line.GetRowField(ExlField_Event.Object);
                // Only object types 1 to 3 are tracked, and the first Event row that produces an
                // entry for a type wins.
                if (objtype > 3)
                    continue;
                if (activitys.ContainsKey(objtype))
                    continue;
                int type = (int)Line.GetRowField(ExlField_Event.EventType);
                int endMax = (int)Line.GetRowField(ExlField_Event.StartHour);
                int endMin = (int)Line.GetRowField(ExlField_Event.OverHour);
                // The window includes StartHour and excludes OverHour: with StartHour 12 and
                // OverHour 20, an endtime of 20 does not match.
                if (endtime >= endMax && endtime < endMin && eventDatas.ContainsKey(type))
                {
                    // Cleared at the start of each refresh, though one refresh can still add a type twice;
                    // the rotation skips types that are no longer in activitys.
                    typeList.Add(objtype);
                    List<ExlRow> vles = eventDatas[type];
                    foreach (ExlRow l in vles)
                    {
                        // Both fields are "low,high" pairs; a row without exactly two parts in
                        // each is skipped.
                        string[] areaStart = l.GetRowField(ExlField_EventData.AreaStart).ToString().Split(',');
                        string[] powerRange = l.GetRowField(ExlField_EventData.PowerRange).ToString().Split(',');
                        if (areaStart.Length == 2 && powerRange.Length == 2)
                        {
                            // Alliance activities (type 3) compare the alliance's power; the other
                            // types compare the player's total power.
                            if (objtype != 3)
                            {
                                power = Singleton<Game>.Instance.GetTotalPower();
                            }
                            else
                            {
                                power = (long)Game.AlliancesMgr.AllianceInfo.power;
                            }

                            // A high bound of -1 removes that upper limit. Example: AreaStart
                            // "3,-1" with PowerRange "1000,-1" accepts game day 10 at power 50000
                            // through the last branch, while bounded pairs need both values inside
                            // their ranges.
                            if (((Singleton<Game>.Instance.GameStartDays >= int.Parse(areaStart[0])
                                && Singleton<Game>.Instance.GameStartDays <= int.Parse(areaStart[1]) && power >= long.Parse(powerRange[0]) && power <= long.Parse(powerRange[1])))
                                || (long.Parse(powerRange[1]) == -1 && power >= long.Parse(powerRange[0]) && Singleton<Game>.Instance.GameStartDays >= int.Parse(areaStart[0]) && Singleton<Game>.Instance.GameStartDays <= int.Parse(areaStart[1]))
                                || (int.Parse(areaStart[1]) == -1 && power >= long.Parse(powerRange[0]) && Singleton<Game>.Instance.GameStartDays >= int.Parse(areaStart[0]) && power <= long.Parse(powerRange[1]))
                                || (long.Parse(powerRange[1]) == -1 && int.Parse(areaStart[1]) == -1 && power >= long.Parse(powerRange[0]) && Singleton<Game>.Instance.GameStartDays >= int.Parse(areaStart[0])))
                            {
                                // Skips the row when the window starts exactly at endtime and
                                // countdown is below the config value divided by 60. With a config
                                // value of 600, a countdown of 9 is skipped and 10 is not.
                                if (countdown < (timeGetPoint / 60) && endtime == endMax)
                                {
                                    continue;
                                }
                                // Each tracked object type maps to one text ID, which is kept so
                                // the name can be reloaded later.
                                int curTextId = 0;
                                string objName = string.Empty; ;
                                if (objtype == 1)
                                {
                                    objName = ExlDataMgr.GetText(2704);
                                    curTextId = 2704;
                                }
                                else if (objtype == 2)
                                {
                                    objName = ExlDataMgr.GetText(2701);
                                    curTextId = 2701;
                                }
                                else if (objtype == 3)
                                {
                                    objName = ExlDataMgr.GetText(2702);
                                    curTextId = 2702;
                                }
                                if (!activitys.ContainsKey(objtype))
                                {
                                    if (objtype == 3)
                                    {
                                        // The EventData row must also name this object type;
                                        // otherwise the next row of the same EventType is tried.
                                        if ((int)l.GetRowField(ExlField_EventData.Object) != objtype)
                                            continue;
                                        // Alliance activities are stored only while the player is
                                        // in an alliance.
                                        if (Game.AlliancesMgr.AllianceState)
                                        {
                                            ActivityEffectData ac = new ActivityEffectData();
                                            ac.activityname = objName;
                                            // OverHour times 3600: an OverHour of 20 gives 72000,
                                            // and Update subtracts the current time from that
                                            // value.
                                            ac.time = endMin * 3600;
                                            ac.textID = curTextId;
                                            activitys.Add(objtype, ac);
                                        }
                                    }
                                    else
                                    {
                                        if ((int)l.GetRowField(ExlField_EventData.Object) != objtype)
                                            continue;
                                        ActivityEffectData ac = new ActivityEffectData();
                                        ac.activityname = objName;
                                        ac.time = endMin * 3600;
                                        ac.textID = curTextId;
                                        activitys.Add(objtype, ac);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    void Update()
    {
        // Ticks the shown countdown by real frame time and repaints the label, stopping at zero.
        if (myTime > 0)
        {
            myTime -= RealTime.deltaTime;
            if (myTime <= 0)
            {
                myTime = 0;
            }
            if (TimeLab != null)
            {
                TimeLab.InitActivityTime(13, activityName, ((int)myTime).ToSmartTimeFormatString());
            }
        }

        //以下代码是用来处理计时显示的 一共两种情况 一种是一个活动 一种是两个活动
        if (activitys.Count == 0)
        {
            // With no activity, the label is hidden.
            if (TimeLab != null && TimeLab.gameObject.activeSelf)
            {
                TimeLab.gameObject.SetActive(false);
            }
        }
        else
        {
            if (activitys.Count == 1)
            {
                // With a single entry, the countdown is recomputed from that entry every frame, so
                // the decrement above only matters within a frame.
                foreach (KeyValuePair<int, ActivityEffectData> pair in activitys)
                {
                    myTime = pair.Value.time - Game.ActivityMgr.GetTime(GameTime.CurTime);
                    activityName = pair.Value.activityname;
                    break;
                }
                // The label waits for a non-empty name before it is shown.
                if (TimeLab != null && !TimeLab.gameObject.activeSelf && activityName != string.Empty)
                {
                    TimeLab.gameObject.SetActive(true);
                    TimeLab.InitActivityTime(13, activityName, ((int)myTime).ToSmartTimeFormatString());
                }
            }
            else if (activitys.Count >= 2)
            {
                // If no name has been set yet, the label turns on only in a later frame, after the
                // rotation below has set one.
                if (TimeLab != null && !TimeLab.gameObject.activeSelf && activityName != string.Empty)
                {
                    TimeLab.gameObject.SetActive(true);
                    TimeLab.InitActivityTime(13, activityName, ((int)myTime).ToSmartTimeFormatString());
                }
                // nextChangeTime starts at 0, so the first frame with two or more entries switches
                // at once.
                if (Time.realtimeSinceStartup > nextChangeTime)
                {
                    nextChangeTime = Time.realtimeSinceStartup + DelayChangeTime;
                    if ((typeList != null && typeList.Count != 0))
                    {
                        // With two types A and B, successive ticks show A, B, A, A, B, A, A, B.
                        // The wrap tick shows typeList[0] without advancing index, so the next
                        // tick shows it again.
                        if (index < typeList.Count)
                        {
                            if (activitys.ContainsKey(typeList[index]))
                            {
                                myTime = activitys[typeList[index]].time - Game.ActivityMgr.GetTime(GameTime.CurTime);
                                activityName = activitys[typeList[index]].activityname;
                            }
                            index++;
                        }
                        else
                        {
                            index = 0;
                            if (activitys.ContainsKey(typeList[index]))
                            {
                                myTime = activitys[typeList[index]].time - Game.ActivityMgr.GetTime(GameTime.CurTime);
                                activityName = activitys[typeList[index]].activityname;
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Asks for the server time, opens the loading overlay and plays a sound; the window opens only
    /// when the ActivityServerTimes reply reaches OpenWindow.
    /// </summary>
    public void EnterEvent()
    {
        Singleton<Game>.Instance.GetActivityServerTime_bw();
        LittleLoading.Open(5);
        AudioClip clip = GameAssetCache.LoadAudioClip("Musics/gnmusic/fsmail", false);
        BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(clip);
    }
    private void OpenWindow(long times)
    {
        // Closes the overlay opened by EnterEvent before opening the UI; if the panel fails to
        // open, nothing else happens.
        LittleLoading.Close();

        GameObject ActivityUIplan1 = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Activity/ActivityUI");
        if (ActivityUIplan1 == null)
        {
            return;
        }

        ActivityUI Plan1 = ActivityUIplan1.GetComponent<ActivityUI>();
        Plan1.InitEvent();

    }
}
