/*
 * A tile in the activity list. InitActivityItem fills it from an Event row and an end time, then
 * Update counts CountDown down by real frame time. When the countdown reaches zero, the tile
 * clears its label, stops counting and asks the ActivityUI on Parent to refresh. SetDisable turns
 * the tile into a darkened, empty slot. ClickItem opens the ActivityDetail panel with the row, the
 * start state and the remaining time, then sends C2SEventInfo; for type 3 it does so only inside
 * an alliance and otherwise shows an alliance-join tip.
 */
using UnityEngine;
using net_pb;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;

public class ActivityItem : MonoBehaviour
{
    public GameObject Parent;
    public UILabel CountDownLable;
    public UILabel CountDownTitle;
    public UILabel ActivityTypeNameLab;
    public UILabel ActivityNameLab;
    public UITexture ActivityTypeBg;
    public UITexture ActivityBgTexture;
    public GameObject ArrowObj;

    /// <summary>
    /// Seconds remaining, set to endtime minus the current time: an endtime of 72000 at current
    /// time 70000 gives 2000.
    /// </summary>
    [HideInInspector]
    public double CountDown;

    [HideInInspector]
    public ExlRow line;

    /// <summary>
    /// Object type of the activity; type 3 needs alliance membership in ClickItem.
    /// </summary>
    public int type;
    [HideInInspector]
    public bool hasInit = false;
    bool isStart;
    private string titletext;
    /// <summary>
    /// Countdown colours: the light one for started activities, red for ones not started yet.
    /// </summary>
    Color white = new Color(206 / 255.0f, 233 / 255.0f, 1f, 1);
    Color green = new Color(45 / 255.0f, 119 / 255.0f, 20 / 255.0f, 1);
    Color red = new Color(1, 83 / 255.0f, 83 / 255.0f, 1);
    void Awake()
    {
        ActivityTypeBg.mainTexture = GameAssetCache.LoadTexture("Textures/Event/HD-PVEhuodong", false);
    }
    void Start()
    {
        
    }
    void Update()
    {
        // Nothing ticks until InitActivityItem sets hasInit, or after the countdown has expired.
        if (!hasInit)
        {
            return;
        }
        if (CountDown > 0)
        {
            CountDown -= RealTime.deltaTime;
            ShouCountDown();
        }
        else if (CountDown <= 0)
        {
            CountDown = 0;
            CountDownLable.text = string.Empty;
            // Cleared before the refresh so that this zero branch runs only once per
            // initialisation.
            hasInit = false;
            Parent.GetComponent<ActivityUI>().refresh();
        }
    }

    public void InitActivityItem(ExlRow _line, int _type, bool Started, int endtime, int eventType)
    {
        string typeName = ExlField_EventInfo.GetEventTypeName(_type, eventType);
        titletext = typeName;
        hasInit = true;
        line = _line;
        type = _type;
        // Measured from the moment of the call; Update then counts it down locally.
        CountDown = endtime - Game.ActivityMgr.GetTime(GameTime.CurTime);
        string res = line.GetRowField(ExlField_Event.Res).ToString();
        ActivityTypeBg.mainTexture = GameAssetCache.LoadTexture(res, false);

        // An empty type name falls back to text 1725, the same text SetDisable shows.
        if (typeName==string.Empty)
        {
            ActivityTypeNameLab.text = ExlDataMgr.GetText(1725);
        }
        else
        {
            ActivityTypeNameLab.text = typeName;
        }

        ActivityTypeBg.color = Color.white;
        ActivityBgTexture.color = Color.white;
        // Not-started tiles use text 2698 as the countdown title and started ones use 2699;
        // isStart also picks the countdown colour and is passed to the detail panel.
        if (!Started)
        {
            CountDownTitle.text = ExlDataMgr.GetText(2698);
        }
        else
        {
            CountDownTitle.text = ExlDataMgr.GetText(2699);
        }
        ArrowObj.SetActive(true);
        isStart = Started;
    }
    public void SetDisable()
    {
        // line becomes null, so the tile carries no Event row after this.
        line = null;
        CountDown = 0;
        hasInit = false;
        ActivityTypeNameLab.text = ExlDataMgr.GetText(1725);
        ActivityTypeBg.color = Color.black;
        ActivityBgTexture.color = Color.black;
        ArrowObj.SetActive(false);
        CountDownTitle.text = string.Empty;
        CountDownLable.text = string.Empty;

    }
    void ShouCountDown()
    {
        if (isStart)
        {
            CountDownLable.text = ((int)CountDown).ToSmartTimeFormatString();
            CountDownLable.color = white;
        }
        else
        {
            CountDownLable.text = ((int)CountDown).ToSmartTimeFormatString();
            CountDownLable.color = red;
        }
    }
    public void ClickItem()
    {
        if (type == 3)
        {
            // Alliance activities open only for alliance members.
            if (Game.AlliancesMgr.AllianceState)
            {
                GameObject tEventUIDetail = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Activity/ActivityDetail");
                if (tEventUIDetail == null)
                {
                    return;
                }

                ActivityDetail tEventUI = tEventUIDetail.GetComponent<ActivityDetail>();
                tEventUI.Init(line, isStart, CountDown, type, this.titletext);
                GameSendMsg.C2SEventInfo(type);

            }
            else
            {
                if (!Game.AlliancesMgr.AllianceState)
                {
                    // The join tip is added as a child of the city UI rather than opened through
                    // OpenCommonUIPanel.
                    GameObject alliance = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinTipUI", false);
                    GameObject alliancejointip = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, alliance);
                }
            }
        }
        else
        {
            // Non-alliance types open the detail panel without a membership check.
            GameObject tEventUIDetail = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Activity/ActivityDetail");
            if (tEventUIDetail == null)
            {
                return;
            }

            ActivityDetail tEventUI = tEventUIDetail.GetComponent<ActivityDetail>();
            tEventUI.Init(line, isStart, CountDown, type, titletext);
            GameSendMsg.C2SEventInfo(type);
        }

    }
}
