/*
 * Drives an event detail window with a detail tab and a ranking tab. Init receives an event row, a
 * started flag, a countdown and an object type. It looks up the text row for that type and picks
 * the first EventData row whose start-day and power ranges fit the player, then either fills the
 * detail table (ShowAll) or shows the threshold message (PowerNotEnough). While enabled it listens
 * to four Game events, whose replies update points, the progress slider, the target rewards, the
 * ranking rows and the history window. The state field decides what the None label shows when tabs
 * switch and whether a ranking request is sent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// Must be placed on a UI object whose inspector fields point at the panels, tables, labels and
/// buttons below.
/// </summary>
public class ActivityDetail : MonoBehaviour
{
    /// <summary>
    /// Placeholder label object shared by both tabs; Init, PowerNotEnough and the two tab handlers
    /// set its UILabel text and visibility from state.
    /// </summary>
    public GameObject None;
    public UIScrollView Eventscrollview;
    public UIScrollView Rankscrollview;

    public GameObject EventDetailBtn;
    public GameObject EventRankingBtn;

    public GameObject EventDetailPanel;
    public UILabel EventDetailTitle;
    public GameObject EventtableOb;

    public GameObject EventRankingPanel;
    public GameObject RanktableOb;
    public GameObject EventRankTitleObj;
    public GameObject EventRankTitleBtn;
    public UILabel EventRankTitle;
    public UILabel MyRankLab;

    public UILabel TimeLab;
    public GameObject EventTypeDesBtn;
    public GameObject EventGetWayDesBtn;
    public GameObject EventRankDesBtn;
    public GameObject EventRankTotalDesBtn;

    public UILabel TargetLabel1;
    public UILabel TargetLabel2;
    public UILabel TargetLabel3;

    public UISlider slider;

    public UILabel CountDownLable;
    public UILabel CountDownLable2;
    public UILabel MyPointTitle;
    public UILabel MyPointLable;

    public UILabel prize1;
    public UITexture prizeIcon1;

    public UILabel prize2;
    public UITexture prizeIcon2;

    public UILabel prize3;
    public UITexture prizeIcon3;

    public GameObject RewardTable;

    public GameObject EventBtn;
    public UILabel EventBtnLab;

    public GameObject RankBtn;
    public UILabel RankBtnLab;

    string DesLabel = "";
    /// <summary>
    /// Filled by InitEventDetail from one of two text sets, chosen by whether EventObjType is 3.
    /// </summary>
    string prizeDes;
    string prizeTip;
    string leadersDes;
    string leadersTip;

    /// <summary>
    /// Filled in Init from the EventInfo row; the press-down tip handlers at the end of the class
    /// display EventDes, EventGetWayDes and EventRankDes.
    /// </summary>
    string EventTitle;
    string EventDes;
    string EventGetWayDes;
    string EventRankDes;

    string histroydetail;

    GameObject titlePrefab;
    GameObject GetWayListPrefab;
    GameObject RewardListPrefab;
    GameObject RankListPrefab;

    UITable Eventtable;
    UITable Ranktable;

    GameObject histroyitem;
    GameObject histroyitemtitle;
    GameObject GetPointsOb;
    /// <summary>
    /// Collects records from each EventRecord reply. While it is empty, the history button sends a
    /// request instead of reopening the window.
    /// </summary>
    List<S2CEventRecord> recordinfo = new List<S2CEventRecord>();

    public List<S2CEventRecord> Recordinfo
    {
        get { return recordinfo; }
    }

    /// <summary>
    /// Remaining seconds; Update decrements it with real time while it is positive.
    /// </summary>
    double CountDown;
    int AllPoints;
    long Mypoints;

    /// <summary>
    /// Countdown labels are red when the event has started and green when it has not (see ShowAll
    /// and PowerNotEnough2).
    /// </summary>
    Color red = new Color(0.827451f, 0.3372549f, 0.20784314f);
    Color green = new Color(0.29411766f, 0.72156864f, 0.18039216f);

    /// <summary>
    /// Format string with a {0} slot for the countdown, picked in Init from the started flag.
    /// </summary>
    string timeAfterStr = string.Empty;

    /// <summary>
    /// Suffixes for generated child names. They are only incremented, never reset, so rows added by
    /// a later Init keep counting up (201, 202, … and 101, 102, …).
    /// </summary>
    int GetWatIndex = 201;
    int rankRewardIndex = 101;

    /// <summary>
    /// 活动活动数值（个人or联盟）
    /// </summary>
    int ob;

    /// <summary>
    /// 1：个人 ，2：t特权 ，3：联盟
    /// </summary>
    int EventObjType;

    /// <summary>
    /// 活动id
    /// </summary>
    int eventId;
    /// <summary>
    /// 活动类型
    /// </summary>
    int eventType;
    /// <summary>
    /// 是否是联盟
    /// </summary>
    bool isalliance;
    /// <summary>
    /// Lower power bound of the matching EventData row, set by PowerNotEnough and reused by both
    /// tab handlers to rebuild the state 2 message. FindExlrow has its own local of the same name
    /// and does not touch this field.
    /// </summary>
    long power;
    /// <summary>
    /// Cached ranking entries. An empty list makes ClickEventRank ask the server (in state 3 or 4);
    /// otherwise the cached list is shown.
    /// </summary>
    List<PBRanker> rankList = new List<PBRanker>();

    /// <summary>
    /// 1：初始状态 2：战力不达标 3：显示活动详情 4：排行为空
    /// </summary>
    int state;

    ActivityDetail _instance;
    public ActivityDetail Instance
    {
        get { return _instance; }
    }
    GameObject GetPointParent;
    /// <summary>
    /// myEvent is the row passed to Init; myEventInfo is the text row looked up by object type and
    /// event type.
    /// </summary>
    ExlRow myEvent;
    ExlRow myEventInfo;
    bool isHavaHistory;
    bool myStart;
    Texture myAvater;
    /// <summary>
    /// Points last passed to showPointsByInfo. S2CEventRewards positions the slider from it, so the
    /// points reply must arrive before the rewards reply for the slider to match.
    /// </summary>
    long _myPoints;
    /// <summary>
    /// Pool of ranking rows reused by GetFreeRankList instead of instantiating new ones on each
    /// refresh.
    /// </summary>
    List<ActivityRankList> templist = new List<ActivityRankList>();

    /// <summary>
    /// curInfo keeps the last records reply so the history window can be reopened without another
    /// request.
    /// </summary>
    S2CEventRanking curRankInfo;
    S2CEventRecords curInfo;
    /// <summary>
    /// Loads every prefab and caches both table components. This must run before Init, which uses
    /// titlePrefab and Eventtable. The window starts on the detail tab in state 1.
    /// </summary>
    void Awake()
    {
        _instance = this;

        titlePrefab = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true, true) as GameObject;
        histroyitem = GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityHistroyItem", false, true, true) as GameObject;
        histroyitemtitle = GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityHistroyitemTitle", false, true, true) as GameObject;
        GetPointsOb = GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityGetPoints", false, true, true) as GameObject;
        GetWayListPrefab = GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityGetWayList", false, true, true) as GameObject;
        RewardListPrefab = GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityRewardList", false, true, true) as GameObject;
        RankListPrefab = GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityRankList", false, true, true) as GameObject;

        Eventtable = EventtableOb.GetComponent<UITable>();
        Ranktable = RanktableOb.GetComponent<UITable>();

        EventDetailPanel.SetActive(true);
        EventRankingPanel.SetActive(false);
        state = 1;
    }
    void Start()
    {

        Eventscrollview.ResetPosition();
    }
    /// <summary>
    /// Each subscription here has a matching removal in OnDisable, so no handler remains attached
    /// while the object is disabled.
    /// </summary>
    void OnEnable()
    {
        Game.Instance.EventInfo += EventInfo;
        Game.Instance.EventRecord += EventRecord;
        Game.Instance.S2CEventRankHandle += S2CEventRank;
        Game.Instance.S2CEventRewardsHandle += S2CEventRewards;
    }

    void OnDisable()
    {
        Game.Instance.EventInfo -= EventInfo;
        Game.Instance.EventRecord -= EventRecord;
        Game.Instance.S2CEventRankHandle -= S2CEventRank;
        Game.Instance.S2CEventRewardsHandle -= S2CEventRewards;
    }
    /// <summary>
    /// The label shows the integer part plus one, e.g. 3.4 s shows 4 and 2.9 s shows 3. When
    /// CountDown is exactly 0 neither branch runs and the text stays as last set. A negative value
    /// is not decremented, so its text is fixed, e.g. -5.7 shows -5.
    /// </summary>
    void Update()
    {
        if (CountDown > 0)
        {
            CountDown -= RealTime.deltaTime;
            CountDownLable.text = string.Format(timeAfterStr, (((int)CountDown + 1)).ToSmartTimeFormatString());
            CountDownLable2.text = string.Format(timeAfterStr, (((int)CountDown + 1)).ToSmartTimeFormatString());
        }
        else if (CountDown < 0)
        {
            CountDownLable.text = string.Format(timeAfterStr, (((int)CountDown)).ToSmartTimeFormatString());
            CountDownLable2.text = string.Format(timeAfterStr, (((int)CountDown)).ToSmartTimeFormatString());
        }
    }
    /// <summary>
    /// Resets state to 1 and adds a new title child on every call. Without an event row only the
    /// titles and the placeholder text appear. With a row, the outcome of FindExlrow picks between
    /// the full detail view (state 3) and the power-threshold message (state 2).
    /// </summary>
    public void Init(ExlRow line, bool started, double Countdown, int type, string title = null, Texture avater = null)
    {
        state = 1;
        GameObject go = NGUITools.AddChild(gameObject, titlePrefab);
        CommonUITitleSmall CommonUITitle = go.GetComponent<CommonUITitleSmall>();
        CommonUITitle.Init(RankTypeTitle(type), 0, false);

        EventDetailTitle.text = title;
        EventRankTitle.text = title + " " + ExlDataMgr.GetText(2000038);

        // Shows the placeholder and hides the detail table until a matching data row proves the
        // player qualifies.
        EventtableOb.SetActive(false);
        None.SetActive(true);
        None.GetComponent<UILabel>().text = ExlDataMgr.GetText(2737);

        myEvent = line;
        myStart = started;
        CountDown = Countdown;

        if (myStart)
            timeAfterStr = ExlDataMgr.GetText(2745);
        else
            timeAfterStr = ExlDataMgr.GetText(2746);

        EventObjType = type;
        myAvater = avater;
        if (myEvent != null)
        {
            eventId = (int)myEvent.GetRowField(ExlField_Event.ID);
            eventType = (int)myEvent.GetRowField(ExlField_Event.EventType);

            // Can return null; the four description strings then keep their earlier values.
            myEventInfo = ExlField_EventInfo.GetEventInfoLine(type, eventType);

            if (myEventInfo != null)
            {
                EventDes = ExlDataMgr.GetTranslation(myEventInfo.GetRowField(ExlField_EventInfo.Description).ToString());
                EventTitle = ExlDataMgr.GetTranslation(myEventInfo.GetRowField(ExlField_EventInfo.Name).ToString());
                EventGetWayDes = ExlDataMgr.GetText((int)myEventInfo.GetRowField(ExlField_EventInfo.Information));
                EventRankDes = ExlDataMgr.GetText((int)myEventInfo.GetRowField(ExlField_EventInfo.RankText));
            }

            ExlRow findExl = FindExlrow();
            if (findExl != null)
            {
                EventtableOb.SetActive(true);
                ShowAll(findExl);
            }
            else
            {
                PowerNotEnough();
            }
        }
        // Repositions the detail table once more after 0.05 s, once the rows added in this call
        // exist.
        Invoke("RefreshTable", 0.05f);
    }

    void RefreshTable()
    {
        Eventtable.Reposition();

    }
    /// <summary>
    /// Adds one row per PtData line for the event type, each showing the translated way to earn
    /// points and its point value. Rows go under EventtableOb and are named EventItem201,
    /// EventItem202, and so on.
    /// </summary>
    void SetGetWatList()
    {
        int eventtype = (int)myEvent.GetRowField(ExlField_Event.EventType);
        List<ExlRow> lines = ExlField_PtData.GetPtDataLines(eventtype);

        for (int i = 0; i < lines.Count; i++)
        {
            string type = ExlDataMgr.GetTranslation(lines[i].GetRowField(ExlField_PtData.GetWay).ToString());
            string value = (lines[i].GetRowField(ExlField_PtData.GetPt)).ToString();

            GameObject go = NGUITools.AddChild(EventtableOb, GetWayListPrefab);
            go.name = "EventItem" + GetWatIndex;
            go.GetComponent<ActivityGetWayList>().Init(type, value);
            GetWatIndex++;
        }
    }

    /// <summary>
    /// Reads the rank reward row for EventObjType and 1, which holds three slots of three values
    /// each. A slot becomes a row only when its first and second values are not -1, so the table
    /// marks an empty slot with -1. The second values are stored as text and parsed with int.Parse,
    /// which throws on non-numeric text.
    /// </summary>
    void SetRankRewardList()
    {
        ExlRow activityRankRewardLine = ExlField_RankReward.GetActivityRankRewardLine(EventObjType, 1);
        if (activityRankRewardLine != null)
        {
            int reward1_1 = -1;
            reward1_1 = (int)activityRankRewardLine.GetRowField(ExlField_RankReward.RewardArg1_1);

            int reward2_1 = -1;
            reward2_1 = (int)activityRankRewardLine.GetRowField(ExlField_RankReward.RewardArg2_1);

            int reward3_1 = -1;
            reward3_1 = (int)activityRankRewardLine.GetRowField(ExlField_RankReward.RewardArg3_1);

            int reward1_2 = -1;
            reward1_2 = int.Parse(activityRankRewardLine.GetRowField(ExlField_RankReward.RewardArg1_2).ToString());

            int reward2_2 = -1;
            reward2_2 = int.Parse(activityRankRewardLine.GetRowField(ExlField_RankReward.RewardArg2_2).ToString());

            int reward3_2 = -1;
            reward3_2 = int.Parse(activityRankRewardLine.GetRowField(ExlField_RankReward.RewardArg3_2).ToString());

            int reward1_3 = -1;
            reward1_3 = (int)activityRankRewardLine.GetRowField(ExlField_RankReward.RewardArg1_3);

            int reward2_3 = -1;
            reward2_3 = (int)activityRankRewardLine.GetRowField(ExlField_RankReward.RewardArg2_3);

            int reward3_3 = -1;
            reward3_3 = (int)activityRankRewardLine.GetRowField(ExlField_RankReward.RewardArg3_3);

            if (reward1_1 != -1 && reward1_2 != -1)
            {
                GameObject go1 = NGUITools.AddChild(RewardTable, RewardListPrefab);
                go1.name = "Reward" + rankRewardIndex;
                go1.GetComponent<ActivityRewardItemList>().InitById(reward1_1, reward1_2, reward1_3);
                rankRewardIndex++;
            }

            if (reward2_1 != -1 && reward2_2 != -1)
            {
                GameObject go2 = NGUITools.AddChild(RewardTable, RewardListPrefab);
                go2.name = "Reward" + rankRewardIndex;
                go2.GetComponent<ActivityRewardItemList>().InitById(reward2_1, reward2_2, reward2_3);
                rankRewardIndex++;
            }

            if (reward3_1 != -1 && reward3_2 != -1)
            {
                GameObject go3 = NGUITools.AddChild(RewardTable, RewardListPrefab);
                go3.name = "Reward" + rankRewardIndex;
                go3.GetComponent<ActivityRewardItemList>().InitById(reward3_1, reward3_2, reward3_3);
                rankRewardIndex++;
            }

            RewardTable.GetComponent<UITable>().Reposition();
        }
    }
    /// <summary>
    /// Uses alliance power for object type 3 and the player's total power otherwise. It scans
    /// EventData for rows with the same Object and EventType as myEvent and returns the first one
    /// whose AreaStart and PowerRange ("min,max") both contain the current values. A max of -1
    /// means no upper bound. Example: AreaStart "1,30", PowerRange "500000,-1", day 10, power
    /// 800000: the first test fails because 800000 &gt; -1, and the second passes and returns the
    /// row. Rows whose ranges do not split into two parts are skipped.
    /// </summary>
    ExlRow FindExlrow()
    {
        long power = 0;
        if (EventObjType != 3)
            power = Game.Instance.GetTotalPower();
        else
            power = Game.AlliancesMgr.AllianceInfo.power;
        int gameStartDays = Game.Instance.GameStartDays;
        ExlRow line = null;
        for (int i = 0; i <= ExlDataMgr.EventData.GetRowCount(); i++)
        {
            line = ExlDataMgr.EventData.GetRowByIndex(i);
            if (line != null && (int)myEvent.GetRowField(ExlField_Event.Object) == (int)line.GetRowField(ExlField_EventData.Object) && (int)myEvent.GetRowField(ExlField_Event.EventType) == (int)line.GetRowField(ExlField_EventData.EventType))
            {
                string[] range1 = line.GetRowField(ExlField_EventData.AreaStart).ToString().Split(',');
                string[] range2 = line.GetRowField(ExlField_EventData.PowerRange).ToString().Split(',');
                if (range1.Length == 2 && range2.Length == 2)
                {
                    if (gameStartDays >= int.Parse(range1[0]) && gameStartDays <= int.Parse(range1[1]) && power >= long.Parse(range2[0]) && power <= long.Parse(range2[1]))
                    {
                        return line;
                    }
                    else if (long.Parse(range2[1]) == -1 && power >= long.Parse(range2[0]) && gameStartDays >= int.Parse(range1[0]) && gameStartDays <= int.Parse(range1[1]))
                    {
                        return line;
                    }
                    else if (int.Parse(range1[1]) == -1 && gameStartDays >= int.Parse(range1[0]) && power >= long.Parse(range2[0]) && power <= long.Parse(range2[1]))
                    {
                        return line;
                    }
                    else if (long.Parse(range2[1]) == -1 && int.Parse(range1[1]) == -1 && power >= long.Parse(range2[0]) && gameStartDays >= int.Parse(range1[0]))
                    {
                        return line;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Switches to the full detail view (state 3). It stores the row's Object in ob, which the
    /// all-prizes button requires to be non-zero, then adds the earning-way rows and reward rows.
    /// </summary>
    void ShowAll(ExlRow dataline)
    {
        if (myStart)
        {
            CountDownLable.color = red;
            CountDownLable2.color = red;
        }
        else
        {
            CountDownLable.color = green;
            CountDownLable2.color = green;
        }

        state = 3;
        InitEventDetail();

        ob = (int)dataline.GetRowField(ExlField_EventData.Object);

        SetGetWatList();
        SetRankRewardList();

        Eventtable.Reposition();
        Eventscrollview.RepositionLate();
    }
    /// <summary>
    /// Same logic as OnClickHistroyBtn: request records the first time, then reopen the window from
    /// curInfo.
    /// </summary>
    void EventRank()
    {
        if (recordinfo.Count == 0)
        {
            LittleLoading.Open(10f);
            GameSendMsg.C2SEventrecord( EventObjType);
        }
        else
        {
            GameObject go = WorldUIMain.Instance.OpenWindows("Prefabs/Activity/ActivityHistroyDetail", false);
            go.GetComponent<ActivityHistroyDetai>().InitHistroyDetail(curInfo.activityType,curInfo);
        }
    }


    /// <summary>
    /// Maps object types 1 to 4 to title texts; any other value gives an empty title.
    /// </summary>
    string RankTypeTitle(int type)
    {
        switch (type)
        {
            case 1:
                {
                    return ExlDataMgr.GetText(2704);
                }
            case 2:
                {
                    return ExlDataMgr.GetText(2701);
                }
            case 3:
                {
                    return ExlDataMgr.GetText(2702);
                }
            case 4:
                {
                    return ExlDataMgr.GetText(2703);
                }
            default:
                {
                    return string.Empty;
                }
        }
    }

    /// <summary>
    /// Runs when no data row fits the player. A row qualifies when it has myEvent's Object and
    /// EventType and either has an open end day ("-1") with the start day reached, or the current
    /// start-day count is at most its end day. The first qualifying row's power lower bound goes
    /// into the power field and is shown with thousands separators. If no row qualifies, the label
    /// keeps Init's text and state stays 1.
    /// </summary>
    void PowerNotEnough()
    {
        int ob = (int)myEvent.GetRowField(ExlField_Event.Object);
        int eventype = (int)myEvent.GetRowField(ExlField_Event.EventType);
        for (int i = 0; i <= ExlDataMgr.EventData.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.EventData.GetRowByIndex(i);
            if (line != null)
            {
                string[] range1 = line.GetRowField(ExlField_EventData.AreaStart).ToString().Split(',');
                if (((range1.Length == 2 && Game.Instance.GameStartDays >= int.Parse(range1[0]) && range1[1] == "-1") || Game.Instance.GameStartDays <= int.Parse(range1[1])) && (int)line.GetRowField(ExlField_EventData.Object) == ob && (int)line.GetRowField(ExlField_EventData.EventType) == eventype)
                {
                    string range2 = line.GetRowField(ExlField_EventData.PowerRange).ToString();
                    string[] range = range2.Split(',');
                    power = long.Parse(range[0]);

                    if (EventObjType != 3)
                    {
                        None.GetComponent<UILabel>().text = string.Format(ExlDataMgr.GetText(2738), GameCoinUtil.ToQianFenHaoString(power) );
                        PowerNotEnough2();
                        return;
                    }
                    else
                    {
                        None.GetComponent<UILabel>().text = string.Format(ExlDataMgr.GetText(2739), GameCoinUtil.ToQianFenHaoString(power)); 
                        PowerNotEnough2();
                        return ;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Marks the power-threshold case (state 2), which later stops ClickEventRank from requesting
    /// rankings.
    /// </summary>
    void PowerNotEnough2()
    {
        state = 2;
        None.SetActive(true);
        if (myStart)
        {
            CountDownLable.color = red;
            CountDownLable2.color = red;
        }
        else
        {
            CountDownLable.color = green;
            CountDownLable2.color = green;
        }
        Eventtable.Reposition();
        Eventscrollview.RepositionLate();
    }
    /// <summary>
    /// Shows the table and hides the placeholder. It sets isalliance, which decides whether
    /// EventInfo reads alliance or user points, and picks the matching description texts.
    /// </summary>
    void InitEventDetail()
    {
        if (myEvent == null)
        {
            return;
        }
        EventtableOb.SetActive(true);
        None.SetActive(false);
        if (EventObjType != 3)
        {
            isalliance = false;
            prizeDes = ExlDataMgr.GetText(2711);
            prizeTip = ExlDataMgr.GetText(2713);
            leadersDes = ExlDataMgr.GetText(2718);
            leadersTip = ExlDataMgr.GetText(2719);
        }
        else
        {
            isalliance = true;
            prizeDes = ExlDataMgr.GetText(2726);
            prizeTip = ExlDataMgr.GetText(2727);
            leadersDes = ExlDataMgr.GetText(2728);
            leadersTip = ExlDataMgr.GetText(2729);
        }
    }

    /// <summary>
    /// Server reply with current points; sets state 3 and shows the alliance or user total
    /// depending on isalliance.
    /// </summary>
    void EventInfo(S2CEventInfo info)
    {
        state = 3;
        if (isalliance)
        {
            Mypoints = info.alliance_point;
        }
        else
        {
            Mypoints = info.user_point;
        }
        showPointsByInfo(Mypoints);
    }

    /// <summary>
    /// The label reads the Mypoints field, which EventInfo sets to the same value just before this
    /// call. _myPoints keeps the value for the slider.
    /// </summary>
    void showPointsByInfo(long myPoints)
    {
        _myPoints = myPoints;
        if (EventObjType != 3)
        {
            MyPointTitle.text = ExlDataMgr.GetText(2707) + " ";
        }
        else
        {
            MyPointTitle.text = ExlDataMgr.GetText(2770) + " ";
        }
        MyPointLable.text = GameCoinUtil.ToQianFenHaoString(Mypoints);
    }

    /// <summary>
    /// Reads up to three target point values; a missing slot counts as 0. The slider is split into
    /// equal thirds, one per target. Example with targets 100, 300 and 600: 50 points gives 50/300
    /// ≈ 0.167; 200 points gives (200-100)/(300-100)/3 + 1/3 = 0.5; 600 or more gives 1.
    /// </summary>
    void S2CEventRewards(S2CEventRewards rewards)
    {
        if (rewards == null)
        {
            return;
        }
        long ponits1 = 0;
        long ponits2 = 0;
        long ponits3 = 0;
        if (rewards.rewards != null && rewards.rewards.Count > 0 && rewards.rewards[0] != null)
        {
            ponits1 = rewards.rewards[0].target_point;
        }
        if (rewards.rewards != null && rewards.rewards.Count > 1 && rewards.rewards[1] != null)
        {
            ponits2 = rewards.rewards[1].target_point;
        }
        if (rewards.rewards != null && rewards.rewards.Count > 2 && rewards.rewards[2] != null)
        {
            ponits3 = rewards.rewards[2].target_point;
        }
        TargetLabel1.text = GameCoinUtil.ToQianFenHaoString(ponits1);
        TargetLabel2.text = GameCoinUtil.ToQianFenHaoString(ponits2);
        TargetLabel3.text = GameCoinUtil.ToQianFenHaoString(ponits3);
        if (_myPoints < ponits1)
        {
            slider.value = (float)_myPoints / (ponits1 * 3);
        }
        else if (_myPoints < ponits2)
        {
            slider.value = (float)(_myPoints - ponits1) / (float)(ponits2 - ponits1) / 3 + 1.0f / 3f;
        }
        else if (_myPoints < ponits3)
        {
            slider.value = (float)(_myPoints - ponits2) / (float)(ponits3 - ponits2) / 3 + 2.0f / 3f;
        }
        else
        {
            slider.value = 1.0f;
        }
        showtargetReward(rewards);
    }

    /// <summary>
    /// For each of three slots, a slot with a target_reward shows its name, icon and count. A slot
    /// without one shows the alliance gift named by alliance_gift. If a slot is absent, its label
    /// and icon keep their previous content.
    /// </summary>
    void showtargetReward(S2CEventRewards rewards)
    {
        if (rewards == null)
        {
            return;
        }
        int type1 = -1;
        long arg1_1 = -1;
        int arg2_1 = -1;
        int type2 = -1;
        long arg1_2 = -1;
        int arg2_2 = -1;
        int type3 = -1;
        long arg1_3 = -1;
        int arg2_3 = -1;
        if (rewards.rewards != null && rewards.rewards.Count > 0 && rewards.rewards[0] != null && rewards.rewards[0].target_reward != null)
        {
            type1 = rewards.rewards[0].target_reward.type;

            arg1_1 = rewards.rewards[0].target_reward.arg1;

            arg2_1 = rewards.rewards[0].target_reward.arg2;
        }

        if (rewards.rewards != null && rewards.rewards.Count > 1 && rewards.rewards[1] != null && rewards.rewards[1].target_reward != null)
        {
            type2 = rewards.rewards[1].target_reward.type;

            arg1_2 = rewards.rewards[1].target_reward.arg1;

            arg2_2 = rewards.rewards[1].target_reward.arg2;
        }

        if (rewards.rewards != null && rewards.rewards.Count > 2 && rewards.rewards[2] != null && rewards.rewards[2].target_reward != null)
        {
            type3 = rewards.rewards[2].target_reward.type;

            arg1_3 = rewards.rewards[2].target_reward.arg1;

            arg2_3 = rewards.rewards[2].target_reward.arg2;
        }

        if (type1 != -1)
        {
            // Reward ids 10001 to 10009 always show a count of 1; any other id shows arg2 as the
            // count.
            if (arg1_1 > 10000 && arg1_1 < 10011 && arg1_1 != 10010)
            {
                prize1.text = RewardText(type1, arg1_1, arg2_1) + " *1";
            }
            else
            {
                prize1.text = RewardText(type1, arg1_1, arg2_1) + " *" + arg2_1;
            }
            prizeIcon1.mainTexture = GameAssetCache.LoadTexture(RewardIcon(type1, arg1_1, arg2_1), false, true, true);
        }
        else if (rewards.rewards != null && rewards.rewards.Count > 0 && rewards.rewards[0] != null)
        {
            int gift1_id = rewards.rewards[0].alliance_gift;
            prizeIcon1.mainTexture = Resources.Load(ExlField_AllianceGift.GetGiftIcon(GetgiftID(gift1_id))) as Texture;
            prize1.text = ExlField_AllianceGift.GetGiftName(GetgiftID(gift1_id));
        }

        if (type2 != -1)
        {
            if (arg1_2 > 10000 && arg1_2 < 10011 && arg1_2 != 10010)
            {
                prize2.text = RewardText(type2, arg1_2, arg2_2) + " *1";
            }
            else
            {
                prize2.text = RewardText(type2, arg1_2, arg2_2) + " *" + arg2_2;
            }
            prizeIcon2.mainTexture = GameAssetCache.LoadTexture(RewardIcon(type2, arg1_2, arg2_2), false, true, true);
        }
        else if (rewards.rewards != null && rewards.rewards.Count > 1 && rewards.rewards[1] != null)
        {
            int gift2_id = rewards.rewards[1].alliance_gift;
            prizeIcon2.mainTexture = Resources.Load(ExlField_AllianceGift.GetGiftIcon(GetgiftID(gift2_id))) as Texture;
            prize2.text = ExlField_AllianceGift.GetGiftName(GetgiftID(gift2_id));
        }

        if (type3 != -1)
        {
            if (arg1_3 > 10000 && arg1_3 < 10011 && arg1_3 != 10010)
            {
                prize3.text = RewardText(type3, arg1_3, arg2_3) + " *1";
            }
            else
            {
                prize3.text = RewardText(type3, arg1_3, arg2_3) + " *" + arg2_3;
            }
            prizeIcon3.mainTexture = GameAssetCache.LoadTexture(RewardIcon(type3, arg1_3, arg2_3), false, true, true);
        }
        else if (rewards.rewards != null && rewards.rewards.Count > 2 && rewards.rewards[2] != null)
        {
            int gift3_id = rewards.rewards[2].alliance_gift;
            prizeIcon3.mainTexture = Resources.Load(ExlField_AllianceGift.GetGiftIcon(GetgiftID(gift3_id))) as Texture;
            prize3.text = ExlField_AllianceGift.GetGiftName(GetgiftID(gift3_id));
        }
    }
    /// <summary>
    /// Despite its parameter name, it takes a quality id and returns the GiftID of the first
    /// AllianceGift row with that QualityID, or 0 when no row matches.
    /// </summary>
    int GetgiftID(int type)
    {
        for (int i = 0; i <= ExlDataMgr.AllianceGift.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.AllianceGift.GetRowByIndex(i);
            if (line != null && (int)line.GetRowField(ExlField_AllianceGift.QualityID) == type)
            {
                return (int)line.GetRowField(ExlField_AllianceGift.GiftID);
            }
        }
        return 0;
    }
    /// <summary>
    /// Wraps the three values in a PBReward so RewardTools can resolve the display name; RewardIcon
    /// does the same for the icon path.
    /// </summary>
    string RewardText(int type, long arg1, int arg2)
    {
        PBReward publicReward = new PBReward();
        publicReward.type = type;
        publicReward.arg1 = arg1;
        publicReward.arg2 = arg2;
        return RewardTools.GetRewardNameLab(publicReward);
    }

    string RewardIcon(int type, long arg1, int arg2)
    {
        PBReward publicReward = new PBReward();
        publicReward.type = type;
        publicReward.arg1 = arg1;
        publicReward.arg2 = arg2;

        return RewardTools.GetRewardIconPath(publicReward);
    }
    /// <summary>
    /// Switches to the detail tab. The placeholder shows the initial text in state 1 and the
    /// power-threshold text in state 2, and is hidden otherwise. The two ChangeRadioButton calls
    /// give 0 to EventBtn and 1 to RankBtn; ClickEventRank passes them the other way round.
    /// </summary>
    public void ClickEvent()
    {
        if (state == 1)
        {
            None.SetActive(true);
            None.GetComponent<UILabel>().text = ExlDataMgr.GetText(2737);
        }
        else if (state == 2)
        {
            None.SetActive(true);
            if (EventObjType != 3)
            {
                None.GetComponent<UILabel>().text = string.Format(ExlDataMgr.GetText(2738), GameCoinUtil.ToQianFenHaoString(power) );
            }
            else
            {
                None.GetComponent<UILabel>().text = string.Format(ExlDataMgr.GetText(2739), GameCoinUtil.ToQianFenHaoString(power) );
            }
        }
        else
        {
            None.SetActive(false);
        }
        Game.Instance.ChangeRadioButton(0, EventBtn, 120);
        Game.Instance.ChangeRadioButton(1, RankBtn, 120);

        EventDetailPanel.SetActive(true);
        EventRankingPanel.SetActive(false);
        Eventtable.Reposition();
        Eventscrollview.RepositionLate();
    }
    /// <summary>
    /// Switches to the ranking tab. State 4 shows the empty-ranking text and state 3 hides the
    /// placeholder. Rankings load only when the event has started. With an empty cache in state 3
    /// or 4 it sends a request under a 10 s loading overlay, so an empty ranking is requested again
    /// on each click. Otherwise it redraws the cached list.
    /// </summary>
    public void ClickEventRank()
    {
        None.SetActive(true);
        if (state == 1)
        {
            None.GetComponent<UILabel>().text = ExlDataMgr.GetText(2737);
        }
        else if (state == 2)
        {
            if (EventObjType != 3)
            {
                None.GetComponent<UILabel>().text = string.Format(ExlDataMgr.GetText(2738), GameCoinUtil.ToQianFenHaoString(power));
            }
            else
            {
                None.GetComponent<UILabel>().text = string.Format(ExlDataMgr.GetText(2739), GameCoinUtil.ToQianFenHaoString(power));
            }
        }
        else if (state == 4)
        {
            None.GetComponent<UILabel>().text = ExlDataMgr.GetText(2747);
        }
        else
        {
            None.SetActive(false);
        }
        Game.Instance.ChangeRadioButton(1, EventBtn, 120);
        Game.Instance.ChangeRadioButton(0, RankBtn, 120);
        EventDetailPanel.SetActive(false);
        EventRankingPanel.SetActive(true);
        EventRankTitleObj.SetActive(false);

        if (myStart)
        {
            if (rankList.Count == 0 && state != 2 && state != 1)
            {
                LittleLoading.Open(10f);
                GameSendMsg.C2SEventRank(eventId);
            }
            else
            {
                None.SetActive(false);
                ShowRankList();
            }
        }
    }

    /// <summary>
    /// Appends every entry to rankList, counting positions from 1. The label shows that position
    /// for the player's own role, or for the player's alliance when in one. An empty reply sets
    /// state 4, and the empty-ranking text then appears on the next ClickEventRank.
    /// </summary>
    void S2CEventRank(S2CEventRanking info)
    {
        LittleLoading.Close();
        curRankInfo = info;
        int myrank = 1;
        foreach (PBRanker item in info.ranking)
        {
            rankList.Add(item);
            if (item.role_id == Game.Instance.ClientRoleInfo.role_id)
            {
                MyRankLab.text = ExlDataMgr.GetText(3403) + ":" + myrank;
            }
            else if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo.id == item.allianceId)
            {
                MyRankLab.text = ExlDataMgr.GetText(3404) + ":" + myrank;
            }
            myrank++;
        }

        if (rankList.Count == 0)
        {
            state = 4;
            EventRankTitleBtn.SetActive(true);
            EventRankTitleObj.SetActive(false);
            Ranktable.Reposition();

        }
        else
        {
            None.SetActive(false);
            ShowRankList();
        }
    }

    /// <summary>
    /// Deactivates every existing child first, so rows left over from an earlier draw disappear and
    /// the pool can reuse them in order. The title row appears only in state 3 or 4. Entries are
    /// named RankItem101 onward and ranked from 1.
    /// </summary>
    void ShowRankList()
    {
        int rankIndex = 101;
        for (int i = 0; i < RanktableOb.transform.childCount; i++)
        {
            RanktableOb.transform.GetChild(i).gameObject.SetActive(false);
        }

        if (state == 2 || state == 1)
        {
            EventRankTitleObj.SetActive(false);
        }
        else
        {
            EventRankTitleObj.SetActive(true);
        }

        EventRankTitleBtn.SetActive(true);

        int index = 1;
        for (int i = 0; i < rankList.Count; i++)
        {
            ActivityRankList go = GetFreeRankList();
            go.gameObject.name = "RankItem" + rankIndex;
            bool isMe = Game.Instance.ClientRoleInfo.role_id == rankList[i].role_id;
            go.Init(EventObjType, index, rankList[i], isMe);
            rankIndex++;
            index++;
        }
        Ranktable.Reposition();
    }

    /// <summary>
    /// Returns the first inactive pooled row after activating it. If every pooled row is active, it
    /// instantiates a new one under the rank table and adds it to the pool.
    /// </summary>
    ActivityRankList GetFreeRankList()
    {
        for (int i = 0; i < templist.Count; i++)
        {
            if (templist[i] != null && !templist[i].gameObject.activeSelf)
            {
                templist[i].gameObject.SetActive(true);
                return templist[i];
            }
        }
        GameObject PrefabsTemp = NGUITools.AddChild(RanktableOb, RankListPrefab);
        ActivityRankList equip = PrefabsTemp.GetComponent<ActivityRankList>();
        templist.Add(equip);
        return equip;
    }

    /// <summary>
    /// The first click requests records with a 10 s loading overlay. Once recordinfo has entries,
    /// later clicks reopen the window straight from curInfo.
    /// </summary>
    public void OnClickHistroyBtn()
    {
        if (recordinfo.Count == 0)
        {
            LittleLoading.Open(10f);
            GameSendMsg.C2SEventrecord( EventObjType);
        }
        else
        {
            GameObject go = WorldUIMain.Instance.OpenWindows("Prefabs/Activity/ActivityHistroyDetail", false);
            go.GetComponent<ActivityHistroyDetai>().InitHistroyDetail(curInfo.activityType, curInfo);
        }
    }
    /// <summary>
    /// Opens the history window on every reply. If the reply carries no records, recordinfo stays
    /// empty and the next click requests again.
    /// </summary>
    void EventRecord(S2CEventRecords info)
    {
        LittleLoading.Close();
        curInfo = info;

        foreach (S2CEventRecord item in info.record)
        {
            recordinfo.Add(item);
        }

        GameObject go = WorldUIMain.Instance.OpenWindows("Prefabs/Activity/ActivityHistroyDetail", false);
        go.GetComponent<ActivityHistroyDetai>().InitHistroyDetail(info.activityType, info);
    }

    /// <summary>
    /// ob stays 0 until ShowAll finds a matching data row, so before that the button does nothing.
    /// </summary>
    public void OnClickAllPrizesBtn()
    {
        if (ob != 0)
        {
            GameObject go = WorldUIMain.Instance.OpenWindows("Prefabs/Activity/ActivityRewardInformation", false);
            go.GetComponent<ActivityRewardInformation>().InitEventRewardInformation(ob);
        }
    }

    /// <summary>
    /// Press-down opens a tip anchored at the button with a fixed offset; the matching release
    /// handler closes it. The same pattern repeats for each description button below.
    /// </summary>
    public void OnClickEventTypeDesDown()
    {
        DesTipMgr.OnenTip(string.Empty, EventDes, EventTypeDesBtn, new Vector3(-250f, -70f, 0), false, true);
    }

    public void OnClickEventTypeDesUp()
    {
        DesTipMgr.CloseTip();
    }

    public void OnClickEventRankDesDown()
    {
        // Shows EventDes, the same text as the event type tip, anchored at the total-rank button.
        DesTipMgr.OnenTip(string.Empty, EventDes, EventRankTotalDesBtn, new Vector3(-325f, -75f, 0), false, true);
    }

    public void OnClickEventRankDesUp()
    {
        DesTipMgr.CloseTip();
    }

    public void OnClickGetWayDesDown()
    {
        DesTipMgr.OnenTip(string.Empty, EventGetWayDes, EventGetWayDesBtn, new Vector3(-325f, -60f, 0), false, true);
    }

    public void OnClickGetWayUp()
    {
        DesTipMgr.CloseTip();
    }

    public void OnClickRankDesDown()
    {
        DesTipMgr.OnenTip(string.Empty, EventRankDes, EventRankDesBtn, new Vector3(-325f, -70f, 0), false, true);
    }

    public void OnClickRankDesUp()
    {
        DesTipMgr.CloseTip();
    }

}
