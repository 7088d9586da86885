/*
 * Lists alliance help requests above a loyalty progress bar and a help-all button. OnEnable
 * subscribes to the help-deleted and new-help events and rebuilds at once; OnDisable unsubscribes.
 * A full rebuild hides every child under TimeHelpParents, then shows a pooled or new row for each
 * help whose end time has not passed. A new help only adds one row. Both paths refresh the bar and
 * the button state, then reposition the table and the scroll view.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// 时间辅助
/// </summary>
public class AllianceTimeHelp : MonoBehaviour 
{
    public GameObject TimeHelpParents;
    public UILabel LoyaltyExp;
    public UISlider LoyaltySlider;
    public UIButton HelpAllBtn;
    public UILabel HelpAllBtnLabel;
    private GameObject timeHelpPerfab;
    /// <summary>
    /// Row pool that only grows. Rows hidden by ClearTranform are reused first.
    /// </summary>
    private List<AllianceTimeHelpList> totalTimeList = new List<AllianceTimeHelpList>();
    void Awake()
    {
        transform.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(121));
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.AllianceHelpTimeDeleteInfo += InitTimeHelp;
        Singleton<Game>.Instance.AllianceHelpTimeNew += HandleAllianceHelpTimeNew;
        InitTimeHelp();
    }
    
    void OnDisable()
    {
        Singleton<Game>.Instance.AllianceHelpTimeDeleteInfo -= InitTimeHelp;
        Singleton<Game>.Instance.AllianceHelpTimeNew -= HandleAllianceHelpTimeNew;
    }

    void Update()
    {
       
    }

    void HandleAllianceHelpTimeNew(PBAllianceHelpInfo helpInfo)
    {
        AllianceInitLoyaltySlider();
        HelpAllBtnState();
        
        // A help from the new-help event is added without the end_time check that InitTimeHelp
        // applies.
        CreatHelpTimeObj(helpInfo);

       
        TimeHelpParents.GetComponent<UITable>().Reposition();
        TimeHelpParents.transform.parent.GetComponent<UIScrollView>().RepositionLate();
    }

    private void ClearTranform()
    {
        if (TimeHelpParents.transform.childCount > 0)
        {
            for (int i = 0; i < TimeHelpParents.transform.childCount; i++)
            {
                TimeHelpParents.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    private void HelpAllBtnState()
    { 
        bool V = false;
        // The button is enabled as soon as one help belongs to another role. If every help is the
        // player's own, the button is disabled and its label turns grey (142/255).
        foreach (PBAllianceHelpInfo member in Game.AlliancesMgr.AllianceInfo.helps)
        {
            if (member.role_id != Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                V = true;
                break;
            }
        }
        if (V)
        {
            HelpAllBtn.isEnabled = true;
            HelpAllBtnLabel.color = new Color(1f,1f,1f);
        }
        else
        {
            HelpAllBtn.isEnabled = false;
            HelpAllBtnLabel.color = new Color(142f/255f,142f/255f,142f/255f);
        }
    }

    //联盟忠诚度初始化
    private void AllianceInitLoyaltySlider()
    {
        // The bar shows DayCount[1] against Arg3 of GameConfig entry 12; for example, 250 and 1000
        // give "250/1000" and 0.25. A maximum of 0 makes the float division give Infinity or NaN
        // rather than throw.
        int currentValue = Game.DayCountMgr.DayCount[1];
        int maxValue = int.Parse(ExlField_GameConfig.GetArg3(12).ToString());

        LoyaltyExp.text = currentValue.ToQianFenHaoString() + "/" + maxValue.ToQianFenHaoString();
        LoyaltySlider.value = (float)currentValue / (float)maxValue;
    }

    //产生帮助列表
    private void CreatHelpTimeObj(PBAllianceHelpInfo timeHelp)
    {
        AllianceTimeHelpList msgList = GetFreeMsgList(timeHelp);
        msgList.InitTimeHelpList(timeHelp);
    }
    
    //获取列表中空闲的对象
    private AllianceTimeHelpList GetFreeMsgList(PBAllianceHelpInfo timeHelp)
    {
        foreach (AllianceTimeHelpList item in totalTimeList)
        {
            // Reused rows keep the name they were given when created; only new rows are named
            // below.
            if ((item != null) && (!item.gameObject.activeSelf))
            {
                item.gameObject.SetActive(true);
                return item;
            }
        }
        if (timeHelpPerfab == null)
        {
            timeHelpPerfab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceTimeHelpList", false, true, true) as GameObject;
        }
        GameObject child = NGUITools.AddChild(TimeHelpParents, timeHelpPerfab);
        if (timeHelp.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            // The player's own help is prefixed "a" and others are prefixed "b", so role 42 of
            // another player gives "bAllianceHelp42".
            child.name = "aAllianceHelp" + timeHelp.role_id;
        }
        else
        {
            child.name = "bAllianceHelp" + timeHelp.role_id; 
        }
        
        if (child == null)
        {
            Debug.LogError("msglist is null");
        }
        AllianceTimeHelpList msgList = child.GetComponent<AllianceTimeHelpList>();
        totalTimeList.Add(msgList);

        return msgList;
    }

    //初始化列表
    private void InitTimeHelp()
    {
        ClearTranform();
        AllianceInitLoyaltySlider();
        HelpAllBtnState();
        foreach (PBAllianceHelpInfo timeHelp in Game.AlliancesMgr.AllianceInfo.helps)
        {
            // Server time in milliseconds is divided by 1000 so it is compared with end_time in
            // seconds; only helps that have not ended are shown.
            long curTimer = Game.GetServerTimeMs() / 1000;
            if (timeHelp.end_time > curTimer)
            {
                CreatHelpTimeObj(timeHelp);
            }
        }
        TimeHelpParents.GetComponent<UITable>().Reposition();
        TimeHelpParents.transform.parent.GetComponent<UIScrollView>().RepositionLate();
    }

    void ClickHelpAll()
    {
        // The help-all request sends zero identifiers with a final argument of 1, while a single
        // help sends 0.
        GameSendMsg.AllianceHelpTime(0, 0, 0, 0, 1);
    }

    void ClickInformation()
    {
        WorldUIMain.Instance.OpenUIWindow("Prefabs/Alliance/AllianceTimeHelpInfo");
    }
}
