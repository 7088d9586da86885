/*
 * Shows the alliance rally and defense war list together with the boost values and the pending war
 * counts. On enable it either shows the empty-state label, when the player has no alliance, or
 * opens a 10-second loading overlay and requests the alliance marches. The reply arrives through
 * the HallWarAllianceMarches event, is stored in marches, and rebuilds the list from a pool of
 * WarItemList rows that are deactivated and reused rather than destroyed. War-count changes
 * re-request the marches, and main-city data changes rebuild the list from the stored reply. The
 * list is drawn only once the DockArti building is unlocked.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;
using System;

public class HallOfWarUI : MonoBehaviour
{
    public GameObject HallWarListParents;
    public UILabel RallBuff;//集结容量Buff
    public UILabel TrafficBuff;
    public UILabel NoHallWarLab;//战争大厅无战争时提示信息
    public UILabel NoUnlockDockArtiLabel;//没有解锁交付舱的时候的提示
    public GameObject WarRallyDes;
    public GameObject WarRallySpr;
    public UILabel WarRallyLab;
    public GameObject WarDefenseSpr;
    public UILabel WarDefenseLab;
    public GameObject RallySpr;
    public UILabel RallyLab;
    public GameObject DefenseSpr;
    public UILabel DefenseLab;
    public UILabel WarRallyBtnLabel;
    public UILabel WarDefenseBtnLabel;
    public UISprite HeightBg;

    /// <summary>
    /// Rally and defend marches of the last reply, combined only to decide the empty-state label.
    /// </summary>
    private List<PBMarchInfo> AllRallys = new List<PBMarchInfo>();
    private net_pb.S2CBuildingInfo info;
    private bool stats = false;
    /// <summary>
    /// Last march reply received. It starts as an empty message so the empty-state check and
    /// BuildUpdate can read it before any reply comes in.
    /// </summary>
    S2CAllianceMarches marches = new S2CAllianceMarches();
    /// <summary>
    /// Set by InitRallyDefence. When true, the window closes itself as soon as a refresh finds no
    /// wars.
    /// </summary>
    private bool WorldOpenWindow = false;
    GameObject HallOfWarListPerfab;

    /// <summary>
    /// Last instance to run Awake, so other code can reach the open window.
    /// </summary>
    static public HallOfWarUI Instance;

    /// <summary>
    /// Unity calls Awake before OnEnable, so the row prefab and Instance are set before the first
    /// list build.
    /// </summary>
    void OnEnable()
    {
        CheckAllianceState();
        Singleton<Game>.Instance.HallWarAllianceMarches += new Game.OnHallWarAllianceMarches(S2CAllianceMarches);
        //联盟战争数量变化监听
        Singleton<Game>.Instance.AllianceWarCountUpdate += AllianceWarChangeUpdate;
        //建筑监听
        Singleton<Game>.Instance.MainCityDataEvt += BuildUpdate;

        AllianceWarTishiCount();
    }

    void OnDisable()
    {
        // Removing a newly constructed delegate works because delegates compare equal by target
        // and method.
        Singleton<Game>.Instance.HallWarAllianceMarches -= new Game.OnHallWarAllianceMarches(S2CAllianceMarches);
        Singleton<Game>.Instance.AllianceWarCountUpdate -= AllianceWarChangeUpdate;

        Singleton<Game>.Instance.MainCityDataEvt -= BuildUpdate;
    }
	/// <summary>
	/// Pool of every row created. GetFreeWarList hands out inactive entries before creating new
	/// ones.
	/// </summary>
	List<WarItemList> totalWarList = new List<WarItemList>();
    
    void Awake()
    {
        HallOfWarListPerfab = GameAssetCache.LoadPrefab("Prefabs/DockArti/WarItemList") as GameObject;

        Instance = this;
    }

	/// <summary>
	/// Rebuilds from the stored reply without a new request, so a building change such as a
	/// DockArti unlock updates the list.
	/// </summary>
	void BuildUpdate()
	{
		S2CAllianceMarches(marches);
	}

    /// <summary>
    /// Sets the window title and the two boost labels. The boosts are total boost values for rally
    /// capacity and rally march distance.
    /// </summary>
    public void InitAllianceWar(bool temp = false)
    {
        stats = temp;

        gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(123), 0, false);
        RallBuff.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)ItemConst.EffectType.AlliancePartyQop));
        TrafficBuff.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)ItemConst.EffectType.AlliancePartyMarchDist));
    }

    /// <summary>
    /// Same boost labels as InitAllianceWar, but it also turns on the auto-close used by
    /// CreatHallOfWarList.
    /// </summary>
    public void InitRallyDefence()
    {
        WorldOpenWindow = true;
        RallBuff.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)ItemConst.EffectType.AlliancePartyQop));
        TrafficBuff.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)ItemConst.EffectType.AlliancePartyMarchDist));
    }

    /// <summary>
    /// Stores the building info that ClickInformation later reads for its level, and adds a new
    /// CommonUITitle child on each call.
    /// </summary>
    public void InitHallWarUI(S2CBuildingInfo info)
    {
        if(WarRallyBtnLabel != null)
        {
            WarRallyBtnLabel.text = ExlDataMgr.GetText((int)ExlData_Text.Text_ID.ET_Rallies);
        }
        if(WarDefenseBtnLabel != null)
        {
            WarDefenseBtnLabel.text = ExlDataMgr.GetText((int)ExlData_Text.Text_ID.ET_Defense);
        }
        this.info = info;

        GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle") as GameObject;

        CommonUITitle comt = NGUITools.AddChild(this.gameObject, prefab).GetComponent<CommonUITitle>();

        comt.Init(info, null, null, -1);
        
        comt.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("HallOfWarUI"));

        CheckAllianceState();
    }

    /// <summary>
    /// Refreshes the count badges at once, then asks the server for the march lists again behind
    /// the loading overlay.
    /// </summary>
    void AllianceWarChangeUpdate()
    {
        AllianceWarTishiCount();
        LittleLoading.Open(10.0f);
        GameSendMsg.HallOfWarAllianceMarches();
    }

    void CheckAllianceState()
    {
        if (!Game.AlliancesMgr.AllianceState)
        {
            // Without an alliance no request is sent; the label reflects only the rally marches
            // currently stored.
            NoHallWarLabState(marches.rally_marches);
        }
        else
        {
            LittleLoading.Open(10.0f);
            GameSendMsg.HallOfWarAllianceMarches();
        }
    }

    /// <summary>
    /// AllianceWarCount's key drives the rally badge and its value drives the defense badge. A
    /// badge shows only for a count above zero.
    /// </summary>
    void AllianceWarTishiCount()
    {
        WarRallySpr.SetActive(false);
        WarDefenseSpr.SetActive(false);
        if(Game.AlliancesMgr.AllianceWarCount.key>0)
        {
            WarRallySpr.SetActive(true);
            WarRallyLab.text = Game.AlliancesMgr.AllianceWarCount.key.ToString();
        }
        if(Game.AlliancesMgr.AllianceWarCount.value>0)
        {
            WarDefenseSpr.SetActive(true);
            WarDefenseLab.text = Game.AlliancesMgr.AllianceWarCount.value.ToString();
        }
    }

    /// <summary>
    /// Shows the empty-state label for an empty list and hides it otherwise. Nothing happens if the
    /// label is unassigned.
    /// </summary>
    void NoHallWarLabState(List<PBMarchInfo> MInfo)
    {
        if (NoHallWarLab == null)
        {
            return;
        }
        if (MInfo.Count <= 0)
        {
            NoHallWarLab.gameObject.SetActive(true);
        }
        else
        {
            NoHallWarLab.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Handler for the march reply. It closes the loading overlay opened by the request, restarts
    /// the queue countdown, replaces the stored reply and rebuilds the list.
    /// </summary>
    void S2CAllianceMarches(S2CAllianceMarches Marches)
    {
        LittleLoading.Close();
        Game.QueTimeMgr.StartCountDown();
        marches = Marches;

        AddAllRally();
    }

    /// <summary>
    /// 检查是不是已经有参与目标为x,y的集结
    /// </summary>
    public bool IfJoinPVEByTarget(int x, int y,int marchId=0)
    {
        // True when some stored rally other than marchId targets (x, y) and one of the player's
        // battle marches carries that rally's rallyId. The default marchId of 0 excludes only a
        // march whose id is 0.
        foreach (PBMarchInfo pbm in marches.rally_marches)
        {
            if (pbm.target.x == x && pbm.target.y == y && pbm.marchId != marchId)
            {
                foreach (KeyValuePair<int, PBMarchInfo> kvp in Game.MyMarchListMgr.MyBattleMarchInfoList)
                {
                    if (kvp.Value.rallyId == pbm.rallyId)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 刷新集结列表
    /// </summary>
    void ClearTransform()
    {
        // Only deactivates the rows, keeping them under the parent for GetFreeWarList to reuse.
        if (HallWarListParents.transform.childCount > 0)
        {
            for (int i = 0; i < HallWarListParents.transform.childCount; i++)
            {
                HallWarListParents.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Rows are added rally marches first, then defend marches, with names numbered across both.
    /// Two rallies and one defense give warItemList0 to warItemList2.
    /// </summary>
    void CreatHallOfWarList()
    {
        ClearTransform();
        if (CheckDockArti())
        {
            if(WarRallyDes != null)
            {
                // GetFreeWarList hides WarRallyDes again for every row it returns, so it stays
                // visible only when there are no rows.
                WarRallyDes.SetActive(true);
            }
            NoUnlockDockArtiLabel.gameObject.SetActive(false);

            int allNum = 0;
            foreach (PBMarchInfo temp in marches.rally_marches)//该去联盟战争
            {
                WarItemList tempWarItem = GetFreeWarList();
                tempWarItem.gameObject.name = "warItemList" + allNum;
                tempWarItem.InitHallOfWarList(temp, (int)RallyTpye.RallyTpye_Rally, marches.rally_troops, marches);

                allNum++;
            }

            foreach (PBMarchInfo temp in marches.defend_marches)//防卫战争
            {
                WarItemList tempWarItem = GetFreeWarList();
                tempWarItem.gameObject.name = "warItemList" + allNum;
                tempWarItem.InitHallOfWarList(temp, (int)RallyTpye.RallyTpye_Defend, marches.defend_troops, marches);
                allNum++;
            }

            // Auto-close applies only when the window was opened through InitRallyDefence.
            if (allNum == 0 && WorldOpenWindow == true)
            {
                WorldUIMain.Instance.CloseUIWindow((int)WindowUIType.HallOfWarUI);
            }

            // The table lays out the active rows, then the scroll view is reset to its start for
            // the new content.
            HallWarListParents.GetComponent<UITable>().Reposition();

            HallWarListParents.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
            HallWarListParents.transform.parent.gameObject.GetComponent<UIScrollView>().RepositionLate();
        }
        else
        {
            NoUnlockDockArtiLabel.gameObject.SetActive(true);

            if(WarRallyDes != null)
            {
                WarRallyDes.SetActive(false);
            }
        }
        
        if(HeightBg != null)
        {
            // childCount includes pooled rows that are deactivated. A count of 0 or 1 gives 350, 2
            // gives 500, 3 gives 670 and 4 or more gives 742.
            switch(HallWarListParents.transform.childCount)
            {
                case 0:
                case 1:
                    HeightBg.height = 350;
                    break;
                case 2:
                    HeightBg.height = 500;
                    break;
                case 3:
                    HeightBg.height = 670;
                    break;
                default:
                    HeightBg.height = 742;
                    break;
            }
        }
    }

    /// <summary>
    /// Returns the first inactive pooled row after reactivating it. Only if none is inactive does
    /// it create a row under the list parent and add it to the pool.
    /// </summary>
    WarItemList GetFreeWarList()
    {
        if(WarRallyDes != null)
        {
            WarRallyDes.SetActive(false);
        }

        foreach(WarItemList temp in totalWarList)
        {
            if(temp != null && temp.gameObject.activeSelf == false )
            {
                temp.gameObject.SetActive(true);
                return temp;
            }
        }
        GameObject go = NGUITools.AddChild(HallWarListParents, HallOfWarListPerfab);

        if(go == null)
        {
            Debug.LogError("war list is null");
        }

        WarItemList item = go.GetComponent<WarItemList>();

        totalWarList.Add(item);
        return item;
    }

    /// <summary>
    /// True when any main-city building of type DockArti has unlock equal to 1.
    /// </summary>
    bool CheckDockArti()
    {
        foreach (S2CBuildingInfo temp in Game.CityMgr.MainCityInfo.building_info)
        {
            if (temp.type == (int)BuildingType.DockArti && temp.unlock == 1)
            {
                return true;
            }
        }
        return false;
    }

    void AddAllRally()
    {
        if (AllRallys.Count > 0)
        {
            AllRallys.Clear();
        }
        // Both lists count toward the empty-state label, so defend marches alone also hide it.
        AllRallys.AddRange(marches.rally_marches);
        AllRallys.AddRange(marches.defend_marches);

        NoHallWarLabState(AllRallys);
        CreatHallOfWarList();
    }

    /// <summary>
    /// Fills the info window with two sections. The first has a header and then one row per
    /// HallofWarUP table row showing its ID and rally capacity. The second lists the rows whose
    /// Extra field is set. info must have been set by InitHallWarUI first.
    /// </summary>
    void ClickInformation()
    {
        var ifop = WorldUIMain.Instance.OpenUIWindow("Prefabs/InformationUI/InfoUI", (int)WindowUIType.Info);
        if (ifop == null)
        {
            return;
        }

        InformationUI infocom = ifop.GetComponent<InformationUI>();
        infocom.SetInfoHeading(ExlDataMgr.GetText(1042));
        infocom.SetInfoTitle(ExlDataMgr.GetText(ExlField_Building.GetBuildingDescription((int)BuildingType.HallOfWar)));

        infocom.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText((int)ExlData_Text.Text_ID.ET_RallyCapacity));
        infocom.SetInfoValueLabelTwoCenter(ExlDataMgr.GetText(1328), ExlDataMgr.GetText((int)ExlData_Text.Text_ID.ET_Consume_2));


        ExlRow row = null;
        int id = 0;
        long qua = 0;

        for (int i = 0; i < ExlDataMgr.HallofWarUP.GetRowCount(); i++)
        {
            row = ExlDataMgr.HallofWarUP.GetRowByIndex(i);
            id = (int)row.GetRowField(ExlField_HallOfWarUP.ID);
            // long.Parse throws FormatException if the RallyCapacity field's text is not an
            // integer.
            qua = long.Parse(row.GetRowField(ExlField_HallOfWarUP.RallyCapacity).ToString());

            // The row whose ID equals the building's current level is drawn with the swapped
            // background.
            if (id == info.level)
            {
                infocom.SetInfoValueLabelTwoCenter(id.ToString(), GameCoinUtil.ToQianFenHaoString(qua), true);
            }
            else
            {
                infocom.SetInfoValueLabelTwoCenter(id.ToString(), GameCoinUtil.ToQianFenHaoString(qua));
            }
        }



        infocom.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(1334));
        infocom.SetInfoValueLabelTwoCenter(ExlDataMgr.GetText(1328), ExlDataMgr.GetText((int)ExlData_Text.Text_ID.ET_Consume_1));

        for (int i = 0; i < ExlDataMgr.HallofWarUP.GetRowCount(); i++)
        {
            ExlRow row2 = ExlDataMgr.HallofWarUP.GetRowByIndex(i);
            // A row is listed only when Extra is neither empty nor the text "0".
            if (!string.IsNullOrEmpty(row2.GetRowField(ExlField_HallOfWarUP.Extra).ToString()) && row2.GetRowField(ExlField_HallOfWarUP.Extra).ToString() != "0")
            {
                infocom.SetInfoValueLabelTwoCenter(row2.GetRowField(ExlField_HallOfWarUP.ID).ToString(),
                    row2.GetRowField(ExlField_HallOfWarUP.Extra).ToString());
            }
        }
    }

    /// <summary>
    /// Closes this window through the world UI by its window type.
    /// </summary>
    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseUIWindow((int)WindowUIType.HallOfWarUI);
    }
}
