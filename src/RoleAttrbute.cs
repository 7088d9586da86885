/*
 * Builds the player attribute screen with three tabbed panels: statistics, boosts and base
 * resources. Start subscribes to the ranking and rename events, fills all three panels from the
 * data tables and local managers, then requests the player's ranking; the ranking reply adds more
 * rows to the statistics table. Rows come from three pools that reuse inactive children before
 * instantiating prefabs, so each Init method first deactivates every existing child. Update ticks
 * the VIP countdown once per delayTime seconds of real time, and OnDestroy removes the two event
 * handlers that Start added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AllianceDataApi;
using Hotfix_LT.Data;
using UData;


/// <summary>
/// 玩家属性界面
/// </summary>
public class RoleAttrbute : MonoBehaviour
{
    public GameObject AllButtons;
    public GameObject[] Buttons;//0是统计 1是加成 2是基础
    public GameObject AttributePanel;
    public GameObject BoostAttributePanel;
    public GameObject BaseAttributePanel;
    public GameObject BasePanelBg; //基础界面的背景图
    public UILabel roleName;
    public UITexture RoleImg;
    public UILabel allianceName;
    public UILabel powerLab;//权势
    public UILabel killsLab;//击飞
    public UITexture TitleIcon;
    public UILabel VipUnActiveLab;//VIP未激活的展示Lab
    public UILabel VipTimeLabel;//vip倒计时点Lab
    public UISprite VipLvOneLab;//vip等级Lab
    public UISprite VipLvTwoLab;//vip等级Lab
    public UIButton goAllianceBtn;//跳转到联盟的Btn
    public GameObject StatsParents;
    public GameObject BootsParents;
    public GameObject BaseStatsParents;
    public GameObject StateTitle;
    public GameObject RankTitle;
    /// <summary>
    /// Prefab for the base resource rows, loaded on first use by GetFreeBaseAttributeList and kept
    /// for every later row.
    /// </summary>
    GameObject rolerecourcePre=null;//资源
    /// <summary>
    /// Row prefab shared by the statistics pool and the boost pool; whichever pool needs a new row
    /// first loads it.
    /// </summary>
    GameObject attListPrefab = null;
    /// <summary>
    /// Title name and description shown by OnClickDown; InitRoleInfo fills them only for a nonzero
    /// title id, so otherwise they stay empty.
    /// </summary>
    private string titleName = string.Empty;
    private string titleInfo = string.Empty;
    /// <summary>
    /// Pools of row components created so far for the statistics, boost and base panels; a pooled
    /// row counts as free while its GameObject is inactive.
    /// </summary>
    List<RoleAttrbuteList> totalAttlist = new List<RoleAttrbuteList>();
    List<RoleAttrbuteList> totalBootAttlist = new List<RoleAttrbuteList>();
    List<RoleRecourceList> totalBsseAttlist = new List<RoleRecourceList>();
    private int titleId = 0;//称号
    /// <summary>
    /// Seconds left, copied once from the VIP manager in InitRoleInfo and then lowered by one on
    /// each Update tick.
    /// </summary>
    private double countDownVip = 0;//VIP倒计时
    /// <summary>
    /// Measured in real seconds, so each tick removes exactly one second from countDownVip and the
    /// label stays in step with the clock.
    /// </summary>
    private float delayTime = 1;//刷新间隔
    /// <summary>
    /// Set only while VIP is active; when false, Update returns at once and the label is never
    /// touched.
    /// </summary>
    private bool isCountDown = false;
    private float nextTime = 0;//倒计时刷新时间点
   
    /// <summary>
    /// sprName, recourName, recDesc and exldata are side outputs written by GetRecourceNum and read
    /// right after by InitRoleBaseInfo for the same resource.
    /// </summary>
    string sprName = null;
    string recourName = null;
    string recDesc = null;
    ExlData exldata = null;          
    /// <summary>
    /// Adds the shared small title bar as a child and initialises it with a text-table caption and
    /// the strategy id looked up for this screen.
    /// </summary>
    void Awake()
    {
        GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall") as GameObject;
        GameObject compare_instance = NGUITools.AddChild(this.gameObject, prefab) as GameObject;
        CommonUITitleSmall comitle = compare_instance.GetComponent<CommonUITitleSmall>();
        comitle.Init(ExlDataMgr.GetText(1058), ExlField_StrategyId.GetUIToStrategyId("RoleAttrbute"), true);
    }
    void Start()
    {

        // Handlers are attached before the ranking request is sent, so the reply always finds its
        // handler; OnDestroy removes both.
        Game.Instance.OnS2CUserRankingEvt += Instance_OnS2CUserRankingEvt;
        Game.Instance.StrongholdChangeName += ChangeNameSuccess;
        InitRoleAttrbute();
        InitRoleBaseInfo(); 
        InitRoleAttrbuteBoosts();
        // The loading indicator stays open until Instance_OnS2CUserRankingEvt closes it on the
        // ranking reply.
        LittleLoading.Open(10);
        GameSendMsg.C2SSendUserRanking(Game.Instance.ClientRoleInfo.role_id);
        
        // Turning the buttons container off and on again runs OnDisable and OnEnable on its
        // components after all panels are filled.
        AllButtons.SetActive(false);
        AllButtons.SetActive(true);
    }
    /// <summary>
    /// 改名成功回调函数
    /// </summary>
    private void ChangeNameSuccess(string newName)
    {
        // An empty name leaves the current label as it is.
        if (newName != string.Empty)
        {
            roleName.text = newName; 
        }
    }
    void Update()
    {
        //对vip时间进行刷新
        if (isCountDown == false)
            return;
        // Uses realtimeSinceStartup, so the countdown is unaffected by Time.timeScale. nextTime is
        // set one interval past now rather than past the old target, so a long frame gives one
        // tick, not several catch-up ticks. Example: countdown 65 and delayTime 1 show 64 after
        // the next tick.
        if (Time.realtimeSinceStartup > this.nextTime)
        {
            this.nextTime = Time.realtimeSinceStartup + this.delayTime;
            if (this.countDownVip > 0d)
            {
                this.countDownVip -= 1;
                this.VipTimeLabel.text = ((int)countDownVip).ToSmartTimeFormatString();
            }
            else if (this.countDownVip <= 0d)
            {
                this.countDownVip = 0;
                this.VipTimeLabel.text = ((int)countDownVip).ToSmartTimeFormatString();
            }
        }
    }
    void OnDestroy()
    {
        Game.Instance.OnS2CUserRankingEvt -= Instance_OnS2CUserRankingEvt;
        Game.Instance.StrongholdChangeName -= ChangeNameSuccess;
    }
    /// <summary>
    /// Runs on the ranking reply: closes the loading indicator and appends one row for each Stats
    /// table row whose If_Rank is 1. listIndex restarts at 0, so the alternating backgrounds
    /// restart with the first ranking row. These rows share the statistics pool with the rows from
    /// InitRoleStats.
    /// </summary>
    private void Instance_OnS2CUserRankingEvt()
    {
        LittleLoading.Close();
        int listIndex = 0;
        ExlRow pLine = null;
        for (int i = 0; i < ExlDataMgr.Stats.GetRowCount(); i++)
        {
            pLine = ExlDataMgr.Stats.GetRowByIndex(i);
            if (pLine != null)
            {
                int ifRank=(int)pLine.GetRowField(ExlField_RoleStats.If_Rank);//玩家排行显示
                if (ifRank == 1)
                {
                    RoleAttrbuteList item = GetFreeAttributeList();
                    // IDs are zero-padded to two digits, e.g. ID 5 gives "Stats205", so
                    // alphabetical order matches numeric order for IDs below 100.
                    item.name = "Stats2" + string.Format("{0:d2}", (int)pLine.GetRowField(ExlField_RoleStats.ID));
                    // The ranking dictionary is keyed by StatsID, read through its string form and
                    // parsed; a found entry is passed with flag true so the row shows the rank, a
                    // missing one passes 0 and shows a fixed text.
                    if (Game.RankingMgr.userRanking.ContainsKey(int.Parse(pLine.GetRowField(ExlField_Stats.StatsID).ToString())))
                    {
                        item.InitUserRanking(pLine, listIndex, Game.RankingMgr.userRanking[int.Parse(pLine.GetRowField(ExlField_Stats.StatsID).ToString())], true);
                    }
                    else
                    {
                        item.InitUserRanking(pLine, listIndex, 0);
                    }
                    ++listIndex;
                }
            }

        }
        // Lays out the table again so the newly added ranking rows take their positions.
        StatsParents.gameObject.GetComponent<UITable>().Reposition();
    }
    //点击去往盟军界面
    public void ClickAllianceBtn()
    {
        // An alliance id of 0 means the player has no alliance, and the click then does nothing.
        if (Game.AlliancesMgr.AllianceInfo.id == 0)//没有联盟
        {
        }
        else //有联盟
        {
            // Opens the alliance information window and fills it with the player's own alliance
            // data.
            GameObject alliance = WorldUIMain.Instance.OpenWindows("Prefabs/Alliance/AllianceInformation");
            AllianceInformation alliancescript = alliance.GetComponent<AllianceInformation>();   
            alliancescript.InitAllianceInfo(Game.AlliancesMgr.AllianceInfo, 0);
        }
    }
    void ClickMyHeroBtn()
    {
        WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Hero/HeroUI");
    }
    /// <summary>
    /// 点击统计
    /// </summary>
    void ClickStatistics()
    {
        // The clicked tab's button always gets index 0 and id 149; the other two get index 1 with
        // id 128 or 126. ClickBoostsBtn and ClickBase repeat this with the selected button moved.
        Game.Instance.ChangeRadioButton(index: 0, buttons: Buttons[0], id: 149);
        Game.Instance.ChangeRadioButton(index: 1, buttons: Buttons[1], id: 128);
        Game.Instance.ChangeRadioButton(index: 1, buttons: Buttons[2], id: 126);
        AttributePanel.gameObject.SetActive(true);
        BoostAttributePanel.gameObject.SetActive(false);
        BaseAttributePanel.gameObject.SetActive(false);
        // The base background is shown only on the base tab, so each of the other tabs hides it.
        BasePanelBg.gameObject.SetActive(false);
        SetTitleActive(true);
        StatsParents.gameObject.GetComponent<UITable>().Reposition();
        this.AttributePanel.GetComponent<UIScrollView>().RepositionLate();
    }
    /// <summary>
    /// 初始化统计
    /// </summary>
    void InitRoleStats()
    {
        // Deactivates every statistics row first so the pool hands them out again from the start,
        // then takes a row for each RoleStats row with a StatsID other than -1 and If_Show_1 equal
        // to 1. Rows are numbered from 0 so backgrounds alternate, and type 1 makes each row
        // compute its value from RoleData.
        for (int j = 0; j < StatsParents.transform.childCount; j++)
        {
            StatsParents.transform.GetChild(j).gameObject.SetActive(false);
        }
        SetTitleActive(true);
        ExlRow pLine = null;
        int listIndex = 0;
        // Rows that come back null are skipped, so a gap in the table produces no row.
        for (int i = 0; i <= ExlDataMgr.RoleStats.GetRowCount(); i++)
        {
            pLine = ExlDataMgr.RoleStats.GetRowByIndex(i);
            if (pLine != null && (int)pLine.GetRowField(ExlField_RoleStats.StatsID) != -1)
            {
                int ifshow=(int)pLine.GetRowField(ExlField_RoleStats.If_Show_1);
                if (ifshow == 1)
                {
                    RoleAttrbuteList item = GetFreeAttributeList();
                    // Named like "Stats107" for ID 7, which keeps these rows ahead of the "Stats2"
                    // ranking rows in name order.
                    item.name = "Stats1" + string.Format("{0:d2}", (int)pLine.GetRowField(ExlField_RoleStats.ID));
                    item.InitRoleAttrbuteList(pLine, listIndex, 1);
                    ++listIndex;
                }
            }
        }
        StatsParents.gameObject.GetComponent<UITable>().Reposition();
    }
    /// <summary>
    /// Shows or hides the statistics and ranking column headers together.
    /// </summary>
    private void SetTitleActive(bool isavtive)
    {
        StateTitle.SetActive(isavtive);
        RankTitle.SetActive(isavtive);
    }
    /// <summary>
    /// 点击加成
    /// </summary>
    void ClickBoostsBtn()
    {
        // Boost tab selected: Buttons[1] takes index 0 and id 149, and only the boost panel stays
        // active.
        Game.Instance.ChangeRadioButton(index: 1, buttons: Buttons[0], id: 128);
        Game.Instance.ChangeRadioButton(index: 0, buttons: Buttons[1], id: 149);
        Game.Instance.ChangeRadioButton(index: 1, buttons: Buttons[2], id: 126);
        AttributePanel.gameObject.SetActive(false);
        BoostAttributePanel.gameObject.SetActive(true);
        BaseAttributePanel.gameObject.SetActive(false);
        BasePanelBg.gameObject.SetActive(false);
        BootsParents.gameObject.GetComponent<UITable>().Reposition();
        this.AttributePanel.GetComponent<UIScrollView>().RepositionLate();
    }
    /// <summary>
    /// 初始化加成
    /// </summary>
    void InitRoleAttrbuteBoosts()
    {
        // Every RoleBoosts row whose If_Show is not -1 becomes a boost row. The If_Show value
        // serves as both the two-digit name suffix and the row index, so its parity picks the
        // background. Example: BoostType 3 and If_Show 12 give the name "Boosts312" and the
        // even-index background.
        for (int j = 0; j < BootsParents.transform.childCount; j++)
        {
            BootsParents.transform.GetChild(j).gameObject.SetActive(false);
        }
        ExlRow pLine = null;
        int Index = 1;
        for (int i = 0; i <= ExlDataMgr.RoleBoosts.GetRowCount(); i++)
        {
            pLine = ExlDataMgr.RoleBoosts.GetRowByIndex(i);
            if (pLine != null)
            {
                int If = (int)pLine.GetRowField(ExlField_RoleBoosts.If_Show);
                if (If != -1)
                {
                    int BoostsType = (int)pLine.GetRowField(ExlField_RoleBoosts.BoostType);
                    RoleAttrbuteList item = GetFreeBoostAttributeList();
                    item.name = "Boosts" + BoostsType.ToString() + string.Format("{0:d2}", If);
                    item.InitRoleAttrbuteList(pLine, If, 2);
                    ++Index;
                }
            }
        }
        BootsParents.gameObject.GetComponent<UITable>().Reposition();
    }
    //点击基础
    void ClickBase()
    {
        // Base tab selected: Buttons[2] takes index 0 and id 149, and the base panel and its
        // background are shown.
        Game.Instance.ChangeRadioButton(1, Buttons[0], 128);
        Game.Instance.ChangeRadioButton(1, Buttons[1], 126);
        Game.Instance.ChangeRadioButton(0, Buttons[2], 149);
        
        AttributePanel.gameObject.SetActive(false);
        BoostAttributePanel.gameObject.SetActive(false);
        BaseAttributePanel.gameObject.SetActive(true);
        BasePanelBg.gameObject.SetActive(true);
        BaseStatsParents.gameObject.GetComponent<UITable>().Reposition();
        this.BoostAttributePanel.GetComponent<UIScrollView>().RepositionLate();
    }
    void InitRoleBaseInfo()
    {
        // Deactivates the pooled base rows before rebuilding, so a second call reuses the same
        // three rows instead of adding more.
        for (int j = 0; j < BaseStatsParents.transform.childCount; j++)
        {
            BaseStatsParents.transform.GetChild(j).gameObject.SetActive(false);
        }
        int Index = 1;
        string num = null;
        // Builds exactly three resource rows for k = 0, 1 and 2. GetRecourceNum(k) returns the
        // formatted amount and also sets the four shared fields that InitRecource reads right
        // after, so the two calls must stay in this order for each k.
        for (int k = 0; k <= 2; k++)
        {
            num = GetRecourceNum(k);
            RoleRecourceList item = GetFreeBaseAttributeList();
            // Names run "Stats01" to "Stats03", because Index starts at 1.
            item.name = "Stats" + string.Format("{0:d2}", Index);
            item.InitRecource(num, sprName, recourName, exldata,recDesc,k,this);
            ++Index;
        }
        BaseStatsParents.gameObject.GetComponent<UITable>().Reposition();
    }
    /// <summary>
    /// Returns the first pooled row that is inactive and reactivates it; otherwise it instantiates
    /// the shared row prefab under StatsParents and adds it to the pool. Null entries, such as
    /// destroyed rows, are passed over rather than removed.
    /// </summary>
    private RoleAttrbuteList GetFreeAttributeList()
    {
        for (int i = 0; i < totalAttlist.Count; i++)
        {
            RoleAttrbuteList item = totalAttlist[i];
            if (item != null && item.gameObject.activeSelf == false)
            {
                item.gameObject.SetActive(true);
                return item;
            }
        }

        if (attListPrefab == null)
        {
            attListPrefab = GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbuteList") as GameObject;
        }

        GameObject instance = NGUITools.AddChild(this.StatsParents, attListPrefab);
        if (instance == null)
        {
            Debug.LogError("atttibute list is null");
        }

        RoleAttrbuteList itemIns = instance.GetComponent<RoleAttrbuteList>();

        totalAttlist.Add(itemIns);
        return itemIns;
    }
    /// <summary>
    /// Same pooling as GetFreeAttributeList, but with its own list and the BootsParents parent, so
    /// statistics and boost rows never move between panels even though both use one prefab.
    /// </summary>
    private RoleAttrbuteList GetFreeBoostAttributeList()
    {
        for (int i = 0; i < totalBootAttlist.Count; i++)
        {
            RoleAttrbuteList item = totalBootAttlist[i];
            if (item != null && item.gameObject.activeSelf == false)
            {
                item.gameObject.SetActive(true);
                return item;
            }
        }

        if (attListPrefab == null)
        {
            attListPrefab = GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbuteList") as GameObject;
        }

        GameObject instance = NGUITools.AddChild(this.BootsParents, attListPrefab);
        if (instance == null)
        {
            Debug.LogError("atttibute list is null");
        }

        RoleAttrbuteList itemIns = instance.GetComponent<RoleAttrbuteList>();

        totalBootAttlist.Add(itemIns);
        return itemIns;
    }
    /// <summary>
    /// Same pooling again for the base panel, with its own RecourceList prefab and RoleRecourceList
    /// components under BaseStatsParents.
    /// </summary>
    private RoleRecourceList GetFreeBaseAttributeList()
    {
        for (int i = 0; i < totalBsseAttlist.Count; i++)
        {
            RoleRecourceList item = totalBsseAttlist[i];
            if (item != null && item.gameObject.activeSelf == false)
            {
                item.gameObject.SetActive(true);
                return item;
            }
        }

        if (rolerecourcePre == null)
        {
            rolerecourcePre = GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RecourceList") as GameObject;
        }

        GameObject instance = NGUITools.AddChild(this.BaseStatsParents, rolerecourcePre);
        if (instance == null)
        {
            Debug.LogError("baseAtttibute list is null");
        }

        RoleRecourceList itemIns = instance.GetComponent<RoleRecourceList>();
        totalBsseAttlist.Add(itemIns);
        return itemIns;
    }
    /// <summary>
    /// Public relayout for the base panel: the table is repositioned when BaseStatsParents exists,
    /// then the base scroll view is asked to reposition.
    /// </summary>
    public void BaseGridRepositon()
    {
        if (BaseStatsParents != null)
        {
            BaseStatsParents.GetComponent<UITable>().Reposition();
        }
        this.BaseAttributePanel.GetComponent<UIScrollView>().RepositionLate();
    }
    /// <summary>
    /// Maps the index to one resource. 0 gives the wood amount with sprite "TY-electric" and the
    /// PowerPlantUP table; 1 gives the stone amount with "TY-oil" and OilRigUP; 2 gives the silver
    /// amount with "TY-uranium" and NuclearReactorUP. Any other index returns null and leaves the
    /// four fields unchanged.
    /// </summary>
    private string GetRecourceNum(int i)
    {
        
        string strNum=null;
        switch (i)
        {
            case 1:
                strNum = Game.LocalResMgr.GetLocalStone().ToQianFenHaoString();
                sprName = "TY-oil";
                recourName = ExlDataMgr.GetText(2000039);
                recDesc = ExlDataMgr.GetText(4822);
                exldata = ExlDataMgr.OilRigUP;
                break;
            case 0:
                strNum = Game.LocalResMgr.GetLocalWood().ToQianFenHaoString();
                sprName = "TY-electric";
                recourName = ExlDataMgr.GetText(2000040);
                recDesc = ExlDataMgr.GetText(4823);
                exldata = ExlDataMgr.PowerPlantUP;
                break;
            case 2:
                strNum = Game.LocalResMgr.GetLocalSilver().ToQianFenHaoString();
                sprName = "TY-uranium";
                recourName = ExlDataMgr.GetText(4821);
                recDesc = ExlDataMgr.GetText(4821);
                exldata = ExlDataMgr.NuclearReactorUP;
                break;
        }
        return strNum;
    }
    /// <summary>
    /// 点击修改城堡名
    /// </summary>
    public void EditNaBtn()
    {
        // Opens the rename window and hands it this screen's GameObject; if no window is returned,
        // the method stops.
        GameObject chengbao = WorldUIMain.Instance.OpenUIWindow("Prefabs/Base/StrongholdChangeName");
        if (chengbao == null) return;
        StrongholdChangeName qaz_script = chengbao.GetComponent<StrongholdChangeName>();
        qaz_script.StrongholdUI = this.gameObject;
    }
    /// <summary>
    /// Fills the header info first, then the statistics rows.
    /// </summary>
    void InitRoleAttrbute()
    {
        InitRoleInfo();
        InitRoleStats();
    }
    void InitRoleInfo()
    {
        // The label starts with the city name from the client role info; ChangeNameSuccess later
        // overwrites it.
        roleName.text = Game.Instance.ClientRoleInfo.city_name;
        string Headpath = "Textures/HeadIcons/" + Game.Instance.ClientRoleInfo.avatar;
        RoleImg.mainTexture = GameAssetCache.LoadTexture(Headpath);
        // With no alliance, the jump button is hidden and the name cleared. With an alliance, the
        // name is shown and the button is hidden only while IsAllianceToAttr is set.
        if (!Game.AlliancesMgr.AllianceState)
        {
            this.goAllianceBtn.gameObject.SetActive(false);
            this.allianceName.text = string.Empty;
        }
        else
        {
            if (Game.Instance.IsAllianceToAttr)
            {
                this.goAllianceBtn.gameObject.SetActive(false);
            }
            else
            {
                this.goAllianceBtn.gameObject.SetActive(true);
            }      
            this.allianceName.text = Game.AlliancesMgr.AllianceInfo.name;
        }
        powerLab.text = Game.Instance.GetTotalPower().ToQianFenHaoString();
        killsLab.text = Game.Instance.RoleData[9].ToQianFenHaoString();

        bool isActive = Game.VIPMgr.GetifActive();//是否VIP是否激活

        titleId = Game.Instance.ClientRoleInfo.title;
        // For a title id of 0, titleName and titleInfo stay empty, so OnClickDown then shows a tip
        // with empty texts.
        if (titleId == 0)//称号ID为0
        { TitleIcon.gameObject.SetActive(false); }
        else
        {
            TitleIcon.gameObject.SetActive(true);
            string iconPath = ExlField_Title.GetRes(titleId);
            TitleIcon.mainTexture = GameAssetCache.LoadTexture(iconPath);
            //长按提示
            titleName = ExlField_Title.GetTitleName(titleId);
            titleInfo= ExlField_Title.GetTitleInfo(titleId);
        }
        // The VIP level badge is set whether or not VIP is active; only the countdown depends on
        // activation.
        SetVipLv(Game.Instance.ClientRoleInfo.vip_level);
        if (isActive)//VIP已激活
        {
            VipTimeLabel.gameObject.SetActive(true);
            VipUnActiveLab.gameObject.SetActive(false);
            // The countdown is copied once here; after that, Update lowers only this local copy
            // and never reads the manager again.
            countDownVip = Game.VIPMgr.CountDown;
            VipTimeLabel.text = ((int)countDownVip).ToSmartTimeFormatString();
            isCountDown = true;
        }
        else
        {
            isCountDown = false;
            VipTimeLabel.gameObject.SetActive(false);
            VipUnActiveLab.gameObject.SetActive(true);
            VipUnActiveLab.text = ExlDataMgr.GetText(2613);
        }
    }
    /// <summary>
    /// Levels below 10 show VipLvOneLab, and levels 1 to 9 get sprite "VIP-1" to "VIP-9". Levels 10
    /// and up only switch to VipLvTwoLab, whose sprite is not set here. A level of 0 or below shows
    /// VipLvOneLab with whatever sprite it already had.
    /// </summary>
    void SetVipLv(int lv)
    {
        if (lv<10)
        {
            VipLvOneLab.gameObject.SetActive(true);
            VipLvTwoLab.gameObject.SetActive(false);
        }
        else
        {
            VipLvOneLab.gameObject.SetActive(false);
            VipLvTwoLab.gameObject.SetActive(true);
        }
        switch (lv)
        {
            case 1:
                VipLvOneLab.spriteName = "VIP-1";
                break;
            case 2:
                VipLvOneLab.spriteName = "VIP-2";
                break;
            case 3:
                VipLvOneLab.spriteName = "VIP-3";
                break;
            case 4:
                VipLvOneLab.spriteName = "VIP-4";
                break;
            case 5:
                VipLvOneLab.spriteName = "VIP-5";
                break;
            case 6:
                VipLvOneLab.spriteName = "VIP-6";
                break;
            case 7:
                VipLvOneLab.spriteName = "VIP-7";
                break;
            case 8:
                VipLvOneLab.spriteName = "VIP-8";
                break;
            case 9:
                VipLvOneLab.spriteName = "VIP-9";
                break;
        }
    }

    /// <summary>
    /// Opens the power info window and initialises it; if no window is returned, nothing else
    /// happens.
    /// </summary>
    public void PowerInfoBtn()
    {
        GameObject compare = WorldUIMain.Instance.OpenUIWindow("Prefabs/Factory/PowerInfo");
        if (compare == null) return;
        PowerInfo compare_status = compare.GetComponent<PowerInfo>();
        compare_status.Init();
    }

    /// <summary>
    /// 点击称号显示提示
    /// </summary>
    public void OnClickDown()
    {
        // Shows the title tip 75 units below the title icon; OnClickUp closes it again.
        DesTipMgr.OnenTip(titleName, titleInfo, this.TitleIcon.gameObject, new Vector3(0, -75, 0), true);
    }
    public void OnClickUp()
    {
        DesTipMgr.CloseTip();
    }
    public void OnClickHeadDown()
    {
        // Shows the head tip with no title, offset left and below the avatar; OnClickHeadUp closes
        // it.
        DesTipMgr.OnenTip(string.Empty, ExlDataMgr.GetText(2000107), this.RoleImg.gameObject, new Vector3(-27, -100, 0), false);
    }
    public void OnClickHeadUp()
    {
        DesTipMgr.CloseTip();
    }
}
