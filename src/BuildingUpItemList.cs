/*
 * Drives the upgrade panel for one city building. Init takes the server's building info and reads
 * the building's table row and the upgrade rows for the current and next level. It fills a shared
 * grid with pooled requirement entries (a build-queue marker, a prerequisite building, an item,
 * wood, stone and silver) and reward entries (three info or boost slots plus a power gain). It
 * adds up the premium cost and hands it to the CommonBuildingUpUIMgr. Game events for queue
 * timers, resources, items and city data reset the cached state to normal and rebuild everything
 * through UpBuildingInit, which first hides every grid child so the pools can reuse them. A click
 * handler opens an info window that lists every level of the table matching the building type.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;

public class BuildingUpItemList : MonoBehaviour
{
    /// <summary>
    /// Parent of every requirement and reward entry from both pools. UpBuildingInit deactivates all
    /// of its children to return them to the pools, and Init repositions its UITable once the
    /// entries are filled.
    /// </summary>
    public GameObject TopRequireGrid;
    public GameObject UpItem1Title;
    public GameObject UpItem2Title;
    public GameObject UpItemFlagTitle;
    /// <summary>
    /// MaxPanel is shown on its own once the level reaches the configured maximum; otherwise the
    /// two UnMax panels are shown instead.
    /// </summary>
    public GameObject MaxPanel;
    public GameObject UnMaxPanel;
    public GameObject UnMaxBgPanel;
    public CommonBuildingUpUIMgr BuildingUI;
    /// <summary>
    /// Upgrade button bar. It is hidden while this building's upgrade timer runs, because the
    /// queue-timer bar takes its place.
    /// </summary>
    public GameObject UpgradeBtnBottom;

    GameObject Require;
    GameObject buildingrewarditem;
    /// <summary>
    /// line holds the upgrade-table row for level + 1 and curLine the row for the current level.
    /// Init reassigns both each time, and either may be null when the table has no such row.
    /// </summary>
    ExlRow line = null;
    ExlRow curLine = null;
    [HideInInspector]
    public S2CBuildingInfo buildinginfo;
    /// <summary>
    /// Name of the per-building upgrade table, read from the building row's Upgrade column. It is
    /// used both to fetch the ExlData and to set up the ExlField_BuildingUpgradeCommon columns.
    /// </summary>
    private string upgradeDataName;
    private string InfoRes1;
    private string InfoRes2;
    private string InfoRes3;
    private string powerPlus;
    /// <summary>
    /// Each InfoIf flag selects how its reward slot is built. A value of 1 reads a boost from
    /// RoleBoosts, 0 shows translated text from the info columns, and any other value adds nothing
    /// for that slot.
    /// </summary>
    private int InfoIf1;
    private int InfoIf2;
    private int InfoIf3;
    /// <summary>
    /// Current-level boost values and power. They are subtracted from the next-level values so that
    /// rewards show the gain. They are only refreshed when a current-level row exists.
    /// </summary>
    private int curInfo1Num;
    private int curInfo2Num;
    private int curInfo3Num;
    private int curPower;
    /// <summary>
    /// Item requirement recorded by Init when the next level needs an item. RefreshGold reads these
    /// values back to price it.
    /// </summary>
    private int needItemId1;
    private int needItemId2;
    private int needItemId3;
    private int needItemNum1;
    private int needItemNum2;
    private int needItemNum3;
    /// <summary>
    /// Static handle to the most recently awakened instance; each Awake overwrites it.
    /// </summary>
    public static BuildingUpItemList CB;
    /// <summary>
    /// Exposed through CanClickUpgradeBtn. BuildUpdate sets it back to true on every city-data
    /// update.
    /// </summary>
    bool canClickUpgradeBtn = true;
    public bool CanClickUpgradeBtn
    {
        get { return canClickUpgradeBtn; }
        set { canClickUpgradeBtn = value; }
    }

    [HideInInspector]
    public bool QueueTimeState = false;
    /// <summary>
    /// Id of the building on show. It is matched against args.values[0] of type-1 queue timers to
    /// find this building's upgrade timer.
    /// </summary>
    int curLandId;
    /// <summary>
    /// Queue-timer bar. It is created from a prefab the first time it is needed and reused after
    /// that.
    /// </summary>
    QueueTimeBuildList QueueTimeBottom = null;
    List<PBQueueTimeInfo> buildQueueTimeInfo;
    /// <summary>
    /// Timer last matched to this building, set by AddQueueTime or by the info argument of
    /// QueueTimeFinish. QueueTimeFinish compares its type and index with those of the finished
    /// timer.
    /// </summary>
    PBQueueTimeInfo _queueTimeInfo;
    /// <summary>
    /// Requirement-entry prefab, loaded once by GetFreeItem and cloned for every new pool entry.
    /// </summary>
    GameObject item;
    /// <summary>
    /// Subscribes to five Game events, each of which rebuilds the panel. OnDestroy removes the same
    /// five handlers, so the two lists must be changed together.
    /// </summary>
    private void Awake()
    {
        CB = this;
        Game.Instance.QueueTimeUpdate += this.QueueTimeUpdate;
        Game.Instance.QueueTimeFinshInMgr += QueueTimeFinish;
        Game.Instance.OnResourceUpdate += ResourceUpdate;
        Game.Instance.ItemUpdate += ItemUpdate;
        Game.Instance.MainCityDataEvt += this.BuildUpdate;
        this.RefreshGold();
        // RefreshGold and the state check only act once an earlier Init has set line.
        if (line != null)
        {
            // The state code from CityBuildNeedChecker is passed straight to
            // BuildingUI.SetActiveState.
            int a = CityBuildNeedChecker.CheckBuildUpState(line, upgradeDataName);
            BuildingUI.SetActiveState(a);
        }
    }

    void OnDestroy()
    {
        // Without these removals, Game would keep calling handlers on a destroyed component.
        Game.Instance.QueueTimeUpdate -= this.QueueTimeUpdate;
        Game.Instance.QueueTimeFinshInMgr -= QueueTimeFinish;
        Game.Instance.OnResourceUpdate -= ResourceUpdate;
        Game.Instance.ItemUpdate -= ItemUpdate;
        Game.Instance.MainCityDataEvt -= this.BuildUpdate;
    }

    /// <summary>
    /// The city-data, item and resource handlers ignore their arguments, force the cached info back
    /// to the normal state and rebuild the whole panel. This one also re-enables clicks on the
    /// upgrade button.
    /// </summary>
    void BuildUpdate()
    {
        this.canClickUpgradeBtn = true;
        buildinginfo.state = (int)BuildingState.EBuildState_Normal;
        UpBuildingInit(buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);
    }

    /// <summary>
    /// Takes the same rebuild path as the other handlers; the id argument is ignored.
    /// </summary>
    void UnlockOk(int id)
    {
        buildinginfo.state = (int)BuildingState.EBuildState_Normal;
        UpBuildingInit(buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);
    }

    void ItemUpdate(int id)
    {
        buildinginfo.state = (int)BuildingState.EBuildState_Normal;
        UpBuildingInit(buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);
    }

    void ResourceUpdate(int type)
    {
        buildinginfo.state = (int)BuildingState.EBuildState_Normal;
        UpBuildingInit(buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);
    }

    /// <summary>
    /// When any timer ends, the remembered timer is first replaced by info if info is given.
    /// _queueTimeInfo is dereferenced, so it must already have been set by that argument or by
    /// AddQueueTime. Only a match on type and index shows the upgrade button again, but both
    /// branches rebuild the panel.
    /// </summary>
    void QueueTimeFinish(QueueTimeType type, int index, PBQueueTimeInfo info)
    {
        List<PBQueueTimeInfo> queueTimeInfo = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING);
        if (info != null)
        {
            _queueTimeInfo = info;
        }
        if (_queueTimeInfo.type == (int)type && _queueTimeInfo.index == index)
        {
            UpgradeBtnBottom.SetActive(true);
            buildinginfo.state = (int)BuildingState.EBuildState_Normal;
            UpBuildingInit(buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);
        }
        else
        {
            buildinginfo.state = (int)BuildingState.EBuildState_Normal;
            UpBuildingInit(buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);
        }
    }

    void QueueTimeUpdate(PBQueueTimeInfo ays)
    {
        // Type-1 timers carry the building's land id as their first argument. It is parsed with
        // int.Parse, which throws on a non-numeric value.
        if (ays.type == 1 && int.Parse(ays.args.values[0]) == curLandId)
        {
            UpgradeBtnBottom.SetActive(false);
            AddQueueTime();
        }
        buildinginfo.state = (int)BuildingState.EBuildState_Normal;
        UpBuildingInit(buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);
        // Invoke looks up SendGuide by its name after half a second, so renaming that method would
        // silently break this call.
        Invoke("SendGuide", 0.5f);
    }

    void SendGuide()
    {
        Game.C2CGuide();
    }

    /// <summary>
    /// Searches the full timer list for the first type-1 timer whose first argument equals
    /// curLandId. If none is found, it returns and leaves the button and the bar as they were.
    /// </summary>
    void AddQueueTime()
    {
        PBQueueTimeInfo info = null;
        foreach(var item in Game.QueTimeMgr.QueueTimeList)
        {
            if(item.type == 1 && int.Parse(item.args.values[0]) == curLandId)
            {
                info = item;
                _queueTimeInfo = item;
                break;
            }
        }
        if(info == null)
        {
            return;
        }
        if (info.type == 1 && int.Parse(info.args.values[0]) == curLandId)
        {
            if (QueueTimeBottom == null)
            {
                // Loaded and parented under this object only once. Later calls just push new info
                // into the existing QueueTimeBottom and show it.
                GameObject _item = ((GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeBottomUI", false, true));
                GameObject tmp = NGUITools.AddChild(this.gameObject, _item);
                QueueTimeBottom = tmp.GetComponent<QueueTimeBuildList>();
            }
            QueueTimeBottom.QueueTimeInfo(info);
            QueueTimeBottom.gameObject.SetActive(true);
            UpgradeBtnBottom.SetActive(false);
        }
        else
        {
            UpgradeBtnBottom.SetActive(true);
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Shared counter for entry names and background titles. Only SetName increments it, and
    /// nothing here resets it, so numbers keep growing across rebuilds.
    /// </summary>
    int index = 1;
    /// <summary>
    /// Type 1 gives "UpItem1" plus the index and type 2 gives "UpItem2" plus the index. The d2
    /// format pads to at least two digits: index 7 with type 2 becomes "UpItem207", and index 123
    /// with type 1 becomes "UpItem1123". Any other type only advances the counter.
    /// </summary>
    void SetName(GameObject go, int type)
    {
        if (type == 1)
        {
            go.name = "UpItem1" + string.Format("{0:d2}", index);
        }
        else if (type == 2)
        {
            go.name = "UpItem2" + string.Format("{0:d2}", index);
        }
        index++;
    }

    List<CityBUildingRequireItemMgr> totalItem = new List<CityBUildingRequireItemMgr>();
    /// <summary>
    /// Returns the first inactive requirement entry after activating it, or clones a new one under
    /// TopRequireGrid and adds it to the pool. Entries are freed only when UpBuildingInit
    /// deactivates the grid's children.
    /// </summary>
    CityBUildingRequireItemMgr GetFreeItem()
    {
        foreach (CityBUildingRequireItemMgr t in totalItem)
        {
            if (t != null && !t.gameObject.activeSelf)
            {
                t.gameObject.SetActive(true);
                return t;
            }
        }

        if (item == null)
        {
            item = ((GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingRequirementItem", false, true));
        }

        GameObject tmp = NGUITools.AddChild(TopRequireGrid, item);
        if (tmp == null)
        {
            Debug.LogError("Load itemList is null...");
        }
        
        CityBUildingRequireItemMgr re = tmp.GetComponent<CityBUildingRequireItemMgr>();
        totalItem.Add(re);
        return re;
    }

    List<BuildingRewardItem> totalReward = new List<BuildingRewardItem>();
    /// <summary>
    /// Same pooling scheme for reward entries. Both pools share TopRequireGrid, so one deactivation
    /// pass frees both.
    /// </summary>
    BuildingRewardItem GetFreeRewardObj()
    {
        foreach (BuildingRewardItem t in totalReward)
        {
            if (t != null && !t.gameObject.activeSelf)
            {
                t.gameObject.SetActive(true);
                return t;
            }
        }
        if (buildingrewarditem == null)
        {
            buildingrewarditem = ((GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingRewardItem", false, true));
        }
        GameObject tmp = NGUITools.AddChild(TopRequireGrid, buildingrewarditem);
        BuildingRewardItem re = tmp.GetComponent<BuildingRewardItem>();
        totalReward.Add(re);
        return re;
    }

    /// <summary>
    /// Clones the given object into the grid and names it through SetName, bypassing both pools.
    /// </summary>
    GameObject SetRewardItem(GameObject item, int type)
    {
        GameObject gameObj = NGUITools.AddChild(TopRequireGrid, item);
        SetName(gameObj, type);
        return gameObj;
    }

    /// <summary>
    /// 升级建筑时，初始化建筑
    /// </summary>
    public void UpBuildingInit(S2CBuildingInfo info, BuildingCreateOrUpgradeState state)
    {
        // Children are hidden rather than destroyed, which is what lets GetFreeItem and
        // GetFreeRewardObj find free entries.
        for (int i = 0; i < TopRequireGrid.transform.childCount; i++)
        {
            TopRequireGrid.transform.GetChild(i).gameObject.SetActive(false);
        }
        UpItem1Title.SetActive(true);
        UpItem2Title.SetActive(true);
        UpItemFlagTitle.SetActive(true);
        Init(info, state);
    }

    [HideInInspector]
    public GameObject DetailWindow;

    /// <summary>
    /// Records the land id and refreshes the queue bar first. It stops early at max level or when
    /// rows are missing. Otherwise it adds requirement entries while summing their premium gold,
    /// initialises BuildingUI, adds reward entries and repositions the grid. Entries appear in the
    /// grid in the order they are requested here.
    /// </summary>
    public void Init(net_pb.S2CBuildingInfo info, BuildingCreateOrUpgradeState state)
    {
        if (info == null)
        {
            return;
        }
        curLandId = info.id;
        AddQueueTime();
        this.buildinginfo = info;
        // The maximum level is the first argument of GameConfig entry 11, parsed as an int. For
        // example, if that value is "30" and the level is 30, only the max panel is set up and
        // nothing else is built.
        if (this.buildinginfo.level >= int.Parse(ExlField_GameConfig.GetArg1(11)))
        {
            BuildingUI.InitByBuildingMaxLev(info);
            MaxPanel.SetActive(true);
            UnMaxPanel.SetActive(false);
            UnMaxBgPanel.SetActive(false);
            return;
        }

        MaxPanel.SetActive(false);
        UnMaxPanel.SetActive(true);
        UnMaxBgPanel.SetActive(true);

        ExlRow dataRow = ExlDataMgr.Building.GetRowById(info.type);
        // With exactly one build timer, the queue marker is added only when CheckBuildQueueTime is
        // false and that timer's fourth argument is not 2. With more than one timer, the marker is
        // always added.
        buildQueueTimeInfo = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING);
        if(buildQueueTimeInfo != null)
        {
            if(buildQueueTimeInfo.Count == 1)
            {
                if(!CheckBuildQueueTime() && int.Parse(buildQueueTimeInfo[0].args.values[3]) != 2)
                {
                    CityBUildingRequireItemMgr re = GetFreeItem();
                    SetName(re.gameObject, 1);
                    re.InitQueueTimeRequire(null);
                    re.SetBgTitle(index);
                }
            }
            else if(buildQueueTimeInfo.Count > 1)
            {
                CityBUildingRequireItemMgr re = GetFreeItem();
                SetName(re.gameObject, 1);
                re.InitQueueTimeRequire(null);
                re.SetBgTitle(index);
            }
        }
        // Without a building row nothing else is built, though the queue marker above may already
        // be showing.
        if (dataRow == null)
        {
            return;
        }

        upgradeDataName = ((string)dataRow.GetRowField(ExlField_Building.Upgrade));

        InfoRes1 = dataRow.GetRowField(ExlField_Building.Res_1).ToString();
        InfoRes2 = dataRow.GetRowField(ExlField_Building.Res_2).ToString();
        InfoRes3 = dataRow.GetRowField(ExlField_Building.Res_3).ToString();
        // Fixed icon path used for the power reward row.
        powerPlus = "Textures/Item/Get/TY-zaochuanshuliang";

        InfoIf1 = (int)dataRow.GetRowField(ExlField_Building.InfoIf_1);
        InfoIf2 = (int)dataRow.GetRowField(ExlField_Building.InfoIf_2);
        InfoIf3 = (int)dataRow.GetRowField(ExlField_Building.InfoIf_3);

        // Upgrade rows are keyed by level. For example, level 4 gives line = row 5 and curLine =
        // row 4.
        ExlData upgradeData = ExlDataMgr.GetDataByName(upgradeDataName);
        line = upgradeData.GetRowById(info.level + 1);
        curLine = upgradeData.GetRowById(info.level);

        int needGold = 0;
        // Sets up the column ids for this table before any ExlField_BuildingUpgradeCommon field is
        // read below.
        ExlField_BuildingUpgradeCommon.Init(upgradeDataName);
        // Without a next-level row, no requirements or rewards are added and BuildingUI.Init is
        // not called.
        if (line != null)
        {
            int needId = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedBuilding);
            // A NeedBuilding value of -1 means no prerequisite building; otherwise the entry shows
            // the required building id and level.
            if (needId != -1)
            {
                int needLev = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedBuildingLv);
                CityBUildingRequireItemMgr re = GetFreeItem();
                SetName(re.gameObject, 1);
                re.InitBuildingRequire(needId, needLev);
                re.SetBgTitle(index);
            }

            int NeedItem = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedItem);
            // RallyBook is passed as the resource type for every item requirement, whatever the
            // item is.
            ResourceType GType = ResourceType.RallyBook;
            if (NeedItem != -1)
            {//需要物品
                int NeedItemNum = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedItemNum);
                needItemId1 = NeedItem; needItemNum1 = NeedItemNum;
                CityBUildingRequireItemMgr re = GetFreeItem();
                SetName(re.gameObject, 1);
                re.InitItemRequire(NeedItem, NeedItemNum, GType, 0, true);
                re.SetBgTitle(index);
                // needGold accumulates the premium price of each requirement. For example, if the
                // checker returns 50 for the item, 30 for wood and 20 for time, BuildingUI
                // receives 100.
                needGold += CityBuildNeedChecker.GetNeedItemGold(NeedItem, NeedItemNum);
            }
			
			// NeedNum_1, _2 and _3 map to wood, stone and silver. A value of 0 means that resource
			// is not needed, so it adds neither an entry nor gold.
			int needwood = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_1);
			if (needwood != 0)
			{
				//需要wood
				CityBUildingRequireItemMgr re = GetFreeItem();
				SetName(re.gameObject, 1);
				re.InitResoureceRequire(ResourceType.EWood, needwood);
				re.SetBgTitle(index);
                needGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood, needwood);
			}
			
			int needstone = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_2);
			if (needstone != 0)
			{
				//需要stone
				CityBUildingRequireItemMgr re = GetFreeItem();
				SetName(re.gameObject, 1);
				re.InitResoureceRequire(ResourceType.EStone, needstone);
				re.SetBgTitle(index);
                needGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone, needstone);
			}
			
			int needsilver = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_3);
			if (needsilver != 0)
			{
				//需要silver
				CityBUildingRequireItemMgr re = GetFreeItem();
				SetName(re.gameObject, 1);
				re.InitResoureceRequire(ResourceType.ESilver, needsilver);
				re.SetBgTitle(index);
                needGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.ESilver, needsilver);
			}

            // The time cost is added once, after all item and resource costs.
            needGold += CityBuildNeedChecker.GetNeedQueueTimeGold(info);

            if (BuildingUI != null)//init city building up ui
            {
                BuildingUI.Init(info, state, CityBuildNeedChecker.CheckBuildUpState(line, null), needGold);
            }


            // Boosts_1 to Boosts_3 are RoleBoosts ids for the three reward slots, and BoostsNum_1
            // to BoostsNum_3 hold the next-level amounts.
            int powernum = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.Boosts_1);
            int hXpNum = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.Boosts_2);

            int powernum2 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.Boosts_3);

            int BoostsNum1 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_1);
            int BoostsNum2 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_2);
            int BoostsNum3 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_3);

            if (curLine != null)
            {
                this.curInfo1Num = (int)curLine.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_1);
                this.curInfo2Num = (int)curLine.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_2);
                this.curInfo3Num = (int)curLine.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_3);

                this.curPower = (int) curLine.GetRowField(ExlField_BuildingUpgradeCommon.Power);
            }


            int skillId1 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.UnlockSkill_1);
            int skillId2 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.UnlockSkill_2);
            int skillId3 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.UnlockSkill_3);

            // Slot 1 shows the next-level amount minus the current one. Value type 0 formats it
            // with GameCoinUtil; any other type treats it as ten-thousandths shown as a percent,
            // so 350 becomes 3.5%. This slot adds a row only when the gain is positive.
            if (InfoIf1 == 1)
            {
                ExlRow row = ExlDataMgr.RoleBoosts.GetRowById(powernum);
                if (row != null)
                {
                    int valueType = (int)row.GetRowField(ExlField_RoleBoosts.ValueType);
                    string boostName = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_RoleBoosts.BoostsName));
                    int num = BoostsNum1 - curInfo1Num;
                    string value = string.Empty;
                    if (valueType == 0)
                    {
                        value = GameCoinUtil.ToQianFenHaoString(num);
                    }
                    else
                    {
                        value = ((float)(num * 1.0f / 10000.0f) * 100.0f) + "%";
                    }                   
                    if(num > 0)
                    SetRewardTitle(boostName, "+" + value, InfoRes1, 2);
                }
                
            }
            else if (InfoIf1 == 0)
            {
                // With InfoIf 0, the slot title comes from the building row and the text from the
                // next-level row, both passed through GetTranslation.
                string name =  ExlDataMgr.GetTranslation(dataRow.GetRowField(ExlField_Building.InfoTitle_1).ToString());
                string str = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_BuildingUpgradeCommon.Info_1).ToString());
                // After translation, "-1" or "0" means the slot is empty and no row is added.
                if (str != "-1" && str != "0")
                {
                    SetRewardTitle(name, str, InfoRes1, 2);
                }
            }

            if (InfoIf2 == 1)
            {
                ExlRow row = ExlDataMgr.RoleBoosts.GetRowById(hXpNum);
                if (row != null)
                {
                    int valueType = (int)row.GetRowField(ExlField_RoleBoosts.ValueType);
                    string boostName = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_RoleBoosts.BoostsName));
                    int num = BoostsNum2 - curInfo2Num;
                    string value = string.Empty;
                    if (valueType == 0)
                    {
                        value = GameCoinUtil.ToQianFenHaoString(num);
                    }
                    else
                    {
                        value = ((float)(num * 1.0f / 10000.0f) * 100.0f) + "%";
                    }
                    // Unlike slot 1, slots 2 and 3 add their row even when the gain is zero or
                    // negative.
                    SetRewardTitle(boostName, "+" + value, InfoRes2, 2);
                }
            }
            else if (InfoIf2 == 0)
            {
                string name = ExlDataMgr.GetTranslation(dataRow.GetRowField(ExlField_Building.InfoTitle_2).ToString());
                string str = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_BuildingUpgradeCommon.Info_2).ToString());
                if (str != "-1" && str != "0")
                {
                    SetRewardTitle(name, str, InfoRes2, 2);
                }
            }

            if (InfoIf3 == 1)
            {
                ExlRow row = ExlDataMgr.RoleBoosts.GetRowById(powernum2);
                if (row != null)
                {
                    int valueType = (int)row.GetRowField(ExlField_RoleBoosts.ValueType);
                    string boostName = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_RoleBoosts.BoostsName));
                    int num = BoostsNum3 - curInfo3Num;
                    string value = string.Empty;
                    if (valueType == 0)
                    {
                        value = GameCoinUtil.ToQianFenHaoString(num);
                    }
                    else
                    {
                        value = ((float)(num * 1.0f / 10000.0f) * 100.0f) + "%";
                    }
                    SetRewardTitle(boostName, "+" + value, InfoRes3, 2);
                }
            }
            else if (InfoIf3 == 0 && dataRow != null)
            {
                string name = ExlDataMgr.GetTranslation(dataRow.GetRowField(ExlField_Building.InfoTitle_3).ToString());
                string str = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_BuildingUpgradeCommon.Info_3).ToString());
                if (str != "-1" && str != "0")
                {
                    SetRewardTitle(name, str, InfoRes3, 2);
                }
            }

            // Power gain is next-level Power minus curPower; for example 1200 - 900 shows "+300"
            // under text 4840. This row is always added last.
            int powerNumber = 0;
            if (line != null)
            {
                powerNumber = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.Power);
            }
            int powerB = powerNumber - this.curPower;
            SetRewardTitle(ExlDataMgr.GetText(4840), "+" + GameCoinUtil.ToQianFenHaoString(powerB), powerPlus, 2);

            // Lays the grid out again once all the entries have been activated or added.
            TopRequireGrid.GetComponent<UITable>().RepositionLate();
        }
    }

    bool CheckBuildQueueTime()
    {
        // Server milliseconds are divided down to whole seconds, so the check is true while
        // ItemTime is later than the current second.
        if(Game.QueTimeMgr.ItemTime > Game.GetServerTimeMs()/1000)
        {
            return true;
        }
        return false;
    }
    int objIndex = 0;
    void SetObjPanel(ResourceType type, int ResourceNum)
    {
        GameObject go = null;
        go.GetComponent<BuildingRecourcesItem>().InitResoureceRequire(type, ResourceNum);
        switch (objIndex)
        {
            case 0: go.transform.localPosition = new Vector3(-200, 0, 0);
                break;
            case 1: go.transform.localPosition = new Vector3(0, 0, 0);
                break;
            case 2: go.transform.localPosition = new Vector3(200, 0, 0);
                break;
            default: break;
        }
        objIndex++;
    }


    /// <summary>
    /// Works out the premium cost from the three stored item ids and the UpgradeCommon stone, silver and
    /// wood columns, then writes the total to the gold label.
    /// </summary>
    private void RefreshGold()
    {
        // Does nothing until line is set. Prices come from the stored item fields and from the
        // ExlField_UpgradeCommon columns of line.
        if (line != null)
        {
            int needGold = 0;//所需要的钻石数量

            if (needItemId1 != -1)
            {
                needGold += CityBuildNeedChecker.GetNeedItemGold(needItemId1, needItemNum1);
            }
            if (needItemId2 != -1)
            {
                needGold += CityBuildNeedChecker.GetNeedItemGold(needItemId2, needItemNum2);
            }
            if (needItemId3 != -1)
            {
                needGold += CityBuildNeedChecker.GetNeedItemGold(needItemId3, needItemNum3);
            }

            int needStone = (int)line.GetRowField(ExlField_UpgradeCommon.NeedStone);
            if (needStone != 0)
            {
                needGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone, needStone);
            }
            int needWood = (int)line.GetRowField(ExlField_UpgradeCommon.NeedWood);

            if (needWood != 0)
            {
                needGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood, needWood);
            }
            // Silver is priced even when its count is 0, while stone and wood are skipped at 0.
            needGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.ESilver, (int)line.GetRowField(ExlField_UpgradeCommon.NeedOre));

            needGold += CityBuildNeedChecker.GetNeedQueueTimeGold(buildinginfo, line);

            // Shows the total on BuildingUI's gold label, formatted by
            // GameCoinUtil.ToQianFenHaoString.
            BuildingUI.GoldLab.text = GameCoinUtil.ToQianFenHaoString(needGold);
        }
    }

    /// <summary>
    /// At level 0, or for type 1, the value is the line column as it stands. For other types it is
    /// the difference from the row at level; for example 150 - 100 gives "+50". That case needs
    /// data to hold a row for level. Type 1 is prefixed with text 1124 and a colon, type 2 with
    /// text 1313.
    /// </summary>
    private void SetItemPowerOrHeroXp(int type, int vIndex, int level, ExlRow line, ExlData data)
    {
        //type 1: power  2: commandXp (vIndex means the column of field)
        if (line == null)
        {
            return;
        }
        int powernum = 0;
        if (level == 0)
        {
            powernum = (int)line.GetRowField(vIndex);
        }
        else
        {
            ExlRow tmpLine = data.GetRowById(level);
            if (type == 1)
            {
                powernum = (int)line.GetRowField(vIndex);
            }
            else
            {
                int num1 = (int)tmpLine.GetRowField(vIndex);
                int num2 = (int)line.GetRowField(vIndex);
                powernum = num2 - num1;
            }
        }
        string numstr = "+" + GameCoinUtil.ToQianFenHaoString(powernum);
        if (type == 1)
        {
            numstr = ExlDataMgr.GetText(1124) + ":" + numstr;
        }
        else if (type == 2)
        {
            numstr = ExlDataMgr.GetText(1313) + numstr;
        }
        this.GetFreeItem().InitReward(type, numstr);
    }

    /// <summary>
    /// SetName increments index before InitReward receives it. So an entry named "UpItem203" is
    /// passed 4 as its background number.
    /// </summary>
    private void SetRewardTitle(string title, string str, string respath, int type)
    {
        BuildingRewardItem re = GetFreeRewardObj();
        SetName(re.gameObject, type);
        re.InitReward(title, str, respath, index);
    }

    /// <summary>
    /// The tIndex column holds a format string whose {0} takes the vIndex value as formatted by
    /// GameCoinUtil.
    /// </summary>
    private void SetItemReward(int type, int tIndex, int vIndex, ExlRow line)
    {
        string str = line.GetRowField(tIndex).ToString();
        int num = (int)line.GetRowField(vIndex);

        string reStr = string.Format(str, GameCoinUtil.ToQianFenHaoString(num));
        GetFreeItem().InitReward(type, reStr);
    }

    /// <summary>
    /// Uses the full value at level 0, otherwise the gain over the row at level. With isPercent,
    /// the value is divided by 100 using integer division, so 1250 becomes 12.
    /// </summary>
    private void SetItemRewardPer(int type, int tIndex,int vIndex, int level, ExlRow line, ExlData data,bool isPercent = true)
    {
        if (line == null)
        {
            return;
        }
        string str = line.GetRowField(tIndex).ToString();
        int num = 0;
        if (level == 0)
        {
            num = (int)line.GetRowField(vIndex);
        }
        else
        {
            ExlRow tmpLine = data.GetRowById(level);
            int num1 = (int)tmpLine.GetRowField(vIndex);
            int num2 = (int)line.GetRowField(vIndex);
            num =num2  - num1;
        }
        string reStr = string.Empty;

        if (isPercent)
        {
            reStr = string.Format(str, GameCoinUtil.ToQianFenHaoString(num/100));
        }
        else
        {
            reStr = string.Format(str, GameCoinUtil.ToQianFenHaoString(num));
        }

        GetFreeItem().InitReward(type, reStr);
    }

    //按钮事件?
    public void OnClickDetailInfoBtn()
    {
        if (buildinginfo == null)
        {
            return;
        }

        GameObject tmp = WorldUIMain.Instance.OpenUIWindow("Prefabs/InformationUI/InfoUI");
        if (tmp == null)
            return;
        DetailWindow = tmp;
        InformationUI win = tmp.GetComponent<InformationUI>();

        //信息信息，基地描述表里的一级描述
        string title1 = ExlField_Building.GetInfoTitle1(buildinginfo.type);
        string title2 = ExlField_Building.GetInfoTitle2(buildinginfo.type);
        string title3 = ExlField_Building.GetInfoTitle3(buildinginfo.type);
        if (buildinginfo.type == (int)PBBuildingType.BUILD_BARRACK)
        {
            win.SetTitle((int)InfoTitleType.INFO_TYPE_3, ExlDataMgr.GetText(1328), title1, title2, string.Empty, true);
        }
        else  if (title1 != "0" && title2 == "0" && title3 == "0")
        {
            win.SetTitle((int)InfoTitleType.INFO_TYPE_2, ExlDataMgr.GetText(1328), title1, string.Empty, string.Empty, false);
        }
        else if (title1 != "0" && title2 != "0" && title3 == "0")
        {
            win.SetTitle((int)InfoTitleType.INFO_TYPE_3, ExlDataMgr.GetText(1328), title1, title2, string.Empty, false);
        }
        else if (title1 != "0" && title2 != "0" && title3 != "0")
        {
            win.SetTitle((int)InfoTitleType.INFO_TYPE_4, ExlDataMgr.GetText(1328), title1, title2, title3, false);
        }
        //信息信息显示，基地描述表里的一级内容
        switch (buildinginfo.type)
        {
            case 1:
                win.SetDesBottom(ExlDataMgr.GetText(5022));
                {
                    ExlRow row = null;
                    int level = 0;
                    string info1 = string.Empty;
                    string info2 = string.Empty;
                    string info3 = string.Empty;
                    for (int i = 0; i < ExlDataMgr.BaseUP.GetRowCount(); i++)
                    {
                        row = ExlDataMgr.BaseUP.GetRowByIndex(i);
                        level = (int)row.GetRowField(ExlField_BaseUP.Level);
                        info1 = row.GetRowField(ExlField_BaseUP.Info_1).ToString();
                        info2 = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_BaseUP.Info_2).ToString());
                        info3 = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_BaseUP.Info_3).ToString());
                        if (info1 == "0" || info1 == "-1")
                        {
                            info1 = string.Empty;
                        }
                        if (info2 == "0" || info2 == "-1")
                        {
                            info2 = string.Empty;
                        }

                        if (info3 == "0" || info3 == "-1")
                        {
                            info3 = string.Empty;
                        }

                        if (level == buildinginfo.level)
                        {
                            // The three-column row is passed only info1 and info2.
                            win.SetInfoValueLabelThreeCenter(level.ToString(), info1, info2, true, false, level);
                        }
                        else
                        {
                            win.SetInfoValueLabelThreeCenter(level.ToString(), info1, info2, false, false, level);
                        }
                    }
                }
                break;
            case 2:
                win.SetDesBottom(ExlDataMgr.GetText(5022));
                {
                    ExlRow row = null;
                    int level = 0;
                    string info1 = string.Empty;
                    string info2 = string.Empty;
                    string info3 = string.Empty;
                    for (int i = 0; i < ExlDataMgr.DockUP.GetRowCount(); i++)
                    {
                        row = ExlDataMgr.DockUP.GetRowByIndex(i);
                        level = (int)row.GetRowField(ExlField_DockUP.Level);
                        info1 = row.GetRowField(ExlField_DockUP.Info_1).ToString();
                        // Info_2 is parsed as a float and multiplied by 100, so "0.25" becomes
                        // "25%"; a non-numeric cell throws. A zero becomes "0%", which the
                        // blanking check below does not catch.
                        info2 = ((float.Parse(row.GetRowField(ExlField_DockUP.Info_2).ToString()))*100) +"%";
                        info3 = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_DockUP.Info_3).ToString());
                        if (info1 == "0" || info1 == "-1")
                        {
                            info1 = string.Empty;
                        }
                        if (info2 == "0" || info2 == "-1")
                        {
                            info2 = string.Empty;
                        }

                        if (info3 == "0" || info3 == "-1")
                        {
                            info3 = string.Empty;
                        }

                        if (level == buildinginfo.level)
                        {
                            win.SetInfoValueLabelFourCenter(level.ToString(), info1, info2, info3, true, false, level);
                        }
                        else
                        {
                            win.SetInfoValueLabelFourCenter(level.ToString(), info1, info2, info3, false, false, level);
                        }
                    }
                }
                break;
            // The type-3 case sets no bottom description.
            case 3:
                {
                    ExlRow row = null;
                    int level = 0;
                    string info1 = string.Empty;
                    string info2 = string.Empty;
                    string info3 = string.Empty;
                    for (int i = 0; i < ExlDataMgr.DockArtiUP.GetRowCount(); i++)
                    {
                        row = ExlDataMgr.DockArtiUP.GetRowByIndex(i);
                        level = (int)row.GetRowField(ExlField_DockArtiUP.Level);
                        info1 = row.GetRowField(ExlField_DockArtiUP.Info_1).ToString();
                        info2 = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_DockArtiUP.Info_2).ToString());
                        info3 = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_DockArtiUP.Info_3).ToString());
                        if (info1 == "0" || info1 == "-1")
                        {
                            info1 = string.Empty;
                        }
                        if (info2 == "0" || info2 == "-1")
                        {
                            info2 = string.Empty;
                        }

                        if (info3 == "0" || info3 == "-1")
                        {
                            info3 = string.Empty;
                        }

                        if (level == buildinginfo.level)
                        {
                            win.SetInfoValueLabelFourCenter(level.ToString(), info1, info2, info3, true, false, level);
                        }
                        else
                        {
                            win.SetInfoValueLabelFourCenter(level.ToString(), info1, info2, info3, false, false, level);
                        }
                    }
                }
                break;
            case 4:
                win.SetDesBottom(ExlDataMgr.GetText(5024));
                {
                    ExlRow row = null;
                    int level = 0;
                    string info1 = string.Empty;
                    string info2 = string.Empty;
                    for (int i = 0; i < ExlDataMgr.RadarUP.GetRowCount(); i++)
                    {
                        row = ExlDataMgr.RadarUP.GetRowByIndex(i);
                        level = (int)row.GetRowField(ExlField_RadarUP.Level);
                        info1 = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_RadarUP.Info_1).ToString());
                        info2 = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_RadarUP.Info_2).ToString());
                        if (info1 == "0" || info1 == "-1")
                        {
                            info1 = string.Empty;
                        }
                        if (info2 == "0" || info2 == "-1")
                        {
                            info2 = string.Empty;
                        }

                        if (level == buildinginfo.level)
                        {
                            win.SetInfoValueLabelRadarThreeCenter(level.ToString(), info1, info2, true, false, level);
                        }
                        else
                        {
                            win.SetInfoValueLabelRadarThreeCenter(level.ToString(), info1, info2, false, false, level);
                        }
                    }
                }
                break;
			case (int)PBBuildingType.BUILD_SCIENCE:
				{
					win.SetDesBottom(ExlDataMgr.GetText(2025));
					ExlRow row = null;
					int level = 0;
					string info1 = string.Empty;
					for (int i = 0; i < ExlDataMgr.LabImprovedUP.GetRowCount(); i++)
					{
						row = ExlDataMgr.LabImprovedUP.GetRowByIndex(i);
						// The science table uses its ID column as the level.
						level = (int)row.GetRowField(ExlField_LabImprovedUP.ID);
						info1 = row.GetRowField(ExlField_LabImprovedUP.Info_1).ToString();
						if (info1 == "0" || info1 == "-1")
						{
							info1 = string.Empty;
						}
						if (level == buildinginfo.level)
						{
							win.SetInfoValueLabelTwoCenter(level.ToString(), info1, true, false, level);
						}
						else
						{
							win.SetInfoValueLabelTwoCenter(level.ToString(), info1, false, false, level);
						}
					}
				}
				break;
			case (int)PBBuildingType.BUILD_STOREHOUSE:
				{
					win.SetDesBottom(ExlDataMgr.GetText(2026));
					ExlRow row = null;
					int level = 0;
					string info1 = string.Empty;
					for (int i = 0; i < ExlDataMgr.StoreHouseUP.GetRowCount(); i++)
					{
						row = ExlDataMgr.StoreHouseUP.GetRowByIndex(i);
						level = (int)row.GetRowField(ExlField_StorehouseUP.Level);
						// Storehouse text is translated but never blanked for "0" or "-1".
						info1 = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_StorehouseUP.Info_1).ToString());
						if (level == buildinginfo.level)
						{
							win.SetInfoValueLabelTwoCenter(level.ToString(), info1, true, false, level);
						}
						else
						{
							win.SetInfoValueLabelTwoCenter(level.ToString(), info1, false, false, level);
						}
					}
				}
				break;
			case (int)PBBuildingType.BUILD_FACTORY:
				{
					win.SetDesBottom(ExlDataMgr.GetText(5027));
					ExlRow row = null;
					int level = 0;
					string info1 = string.Empty;
					string info2 = string.Empty;
					string info3 = string.Empty;
					for (int i = 0; i < ExlDataMgr.FactoryUP.GetRowCount(); i++)
					{
						row = ExlDataMgr.FactoryUP.GetRowByIndex(i);
						level = (int)row.GetRowField(ExlField_FactoryUP.Level);
						info1 = row.GetRowField(ExlField_FactoryUP.Info_1).ToString();
						info2 = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_FactoryUP.Info_2).ToString());
						info3 = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_FactoryUP.Info_3).ToString());
                        if (info1 == "0" || info1 == "-1")
                        {
                            info1 = string.Empty;
                        }
                        if (info2 == "0" || info2 == "-1")
                        {
                            info2 = string.Empty;
                        }

                        if (info3 == "0" || info3 == "-1")
                        {
                            info3 = string.Empty;
                        }

						if (level == buildinginfo.level)
						{
							// Factory rows pass only info1 to the two-column row.
							win.SetInfoValueLabelTwoCenter(level.ToString(), info1, true, false, level);
						}
						else
						{
							win.SetInfoValueLabelTwoCenter(level.ToString(), info1, false, false, level);
						}
					}
				}
				break;
			case (int)PBBuildingType.BUILD_NUCLEAR:
				{
					win.SetDesBottom(ExlDataMgr.GetText(5028));
					ExlRow row = null;
					int level = 0;
					string info1 = string.Empty;
					string info2 = string.Empty;
					string info3 = string.Empty;
					for (int i = 0; i < ExlDataMgr.NuclearReactorUP.GetRowCount(); i++)
					{
						row = ExlDataMgr.NuclearReactorUP.GetRowByIndex(i);
						// These three tables are read through the ExlField_BuildingUpgradeCommon
						// column ids rather than table-specific fields.
						level = (int)row.GetRowField(ExlField_BuildingUpgradeCommon.Level);
						info1 = row.GetRowField(ExlField_BuildingUpgradeCommon.Info_1).ToString();
						info2 = (row.GetRowField(ExlField_BuildingUpgradeCommon.Info_2).ToString());
						info3 = (row.GetRowField(ExlField_BuildingUpgradeCommon.Info_3).ToString());
						if (info1 == "0" || info1 == "-1")
						{
							info1 = string.Empty;
						}
						if (info2 == "0" || info2 == "-1")
						{
							info2 = string.Empty;
						}
						if (info3 == "0" || info3 == "-1")
						{
							info3 = string.Empty;
						}
						if (level == buildinginfo.level)
						{
							win.SetInfoValueLabelThreeCenter(level.ToString(), info1, info2, true, false, level);
						}
						else
						{
							win.SetInfoValueLabelThreeCenter(level.ToString(), info1, info2, false, false, level);
						}
					}
				}
				break;
			case (int)PBBuildingType.BUILD_OILRIG:
				{
					win.SetDesBottom(ExlDataMgr.GetText(5029));
					ExlRow row = null;
					int level = 0;
					string info1 = string.Empty;
					string info2 = string.Empty;
					string info3 = string.Empty;
					for (int i = 0; i < ExlDataMgr.OilRigUP.GetRowCount(); i++)
					{
						row = ExlDataMgr.OilRigUP.GetRowByIndex(i);
						level = (int)row.GetRowField(ExlField_BuildingUpgradeCommon.Level);
						info1 = row.GetRowField(ExlField_BuildingUpgradeCommon.Info_1).ToString();
						info2 = (row.GetRowField(ExlField_BuildingUpgradeCommon.Info_2).ToString());
						info3 = (row.GetRowField(ExlField_BuildingUpgradeCommon.Info_3).ToString());
						if (info1 == "0" || info1 == "-1")
						{
							info1 = string.Empty;
						}
						if (info2 == "0" || info2 == "-1")
						{
							info2 = string.Empty;
						}
						if (info3 == "0" || info3 == "-1")
						{
							info3 = string.Empty;
						}
						if (level == buildinginfo.level)
						{
							win.SetInfoValueLabelThreeCenter(level.ToString(), info1, info2, true, false, level);
						}
						else
						{
							win.SetInfoValueLabelThreeCenter(level.ToString(), info1, info2, false, false, level);
						}
					}
				}
				break;
			case (int)PBBuildingType.BUILD_POWERPLANT:
				{
					win.SetDesBottom(ExlDataMgr.GetText(5030));
					ExlRow row = null;
					int level = 0;
					string info1 = string.Empty;
					string info2 = string.Empty;
					string info3 = string.Empty;
					for (int i = 0; i < ExlDataMgr.PowerPlantUP.GetRowCount(); i++)
					{
						row = ExlDataMgr.PowerPlantUP.GetRowByIndex(i);
						level = (int)row.GetRowField(ExlField_BuildingUpgradeCommon.Level);
						info1 = row.GetRowField(ExlField_BuildingUpgradeCommon.Info_1).ToString();
						info2 = (row.GetRowField(ExlField_BuildingUpgradeCommon.Info_2).ToString());
						info3 = (row.GetRowField(ExlField_BuildingUpgradeCommon.Info_3).ToString());
						if (info1 == "0" || info1 == "-1")
						{
							info1 = string.Empty;
						}
						if (info2 == "0" || info2 == "-1")
						{
							info2 = string.Empty;
						}
						if (info3 == "0" || info3 == "-1")
						{
							info3 = string.Empty;
						}
						if (level == buildinginfo.level)
						{
							win.SetInfoValueLabelThreeCenter(level.ToString(), info1, info2, true, false, level);
						}
						else
						{
							win.SetInfoValueLabelThreeCenter(level.ToString(), info1, info2, false, false, level);
						}
					}
				}
				break;
			case (int)PBBuildingType.BUILD_BB_SHIPYARD:
				{
					win.SetDesBottom(ExlDataMgr.GetText(5031));
					ExlRow row = null;
					int level = 0;
					string info1 = string.Empty;
					string info2 = string.Empty;
					string info3 = string.Empty;
					for (int i = 0; i < ExlDataMgr.BBShipyardUP.GetRowCount(); i++)
					{
						row = ExlDataMgr.BBShipyardUP.GetRowByIndex(i);
						level = (int)row.GetRowField(ExlField_BBShipyardUP.Level);
						info1 = row.GetRowField(ExlField_BBShipyardUP.Info_1).ToString();
						info2 = (row.GetRowField(ExlField_BBShipyardUP.Info_2).ToString());
						info3 = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_BBShipyardUP.Info_3).ToString());
						if (info1 == "0" || info1 == "-1")
						{
							info1 = string.Empty;
						}
						if (info2 == "0" || info2 == "-1")
						{
							info2 = string.Empty;
						}
						if (info3 == "0" || info3 == "-1")
						{
							info3 = string.Empty;
						}
						if (level == buildinginfo.level)
						{
							win.SetInfoValueLabelFourCenter(level.ToString(), info1, info2, info3, true, false, level);
						}
						else
						{
							win.SetInfoValueLabelFourCenter(level.ToString(), info1, info2, info3, false, false, level);
						}
					}
				}
				break;
			case (int)PBBuildingType.BUILD_AIRCRAFT_SHIPYARD:
				{
					win.SetDesBottom(ExlDataMgr.GetText(5032));
					ExlRow row = null;
					int level = 0;
					string info1 = string.Empty;
					string info2 = string.Empty;
					string info3 = string.Empty;
					for (int i = 0; i < ExlDataMgr.CCShipyardUP.GetRowCount(); i++)
					{
						row = ExlDataMgr.CCShipyardUP.GetRowByIndex(i);
						level = (int)row.GetRowField(ExlField_CCShipyardUP.Level);
						info1 = row.GetRowField(ExlField_CCShipyardUP.Info_1).ToString();
						info2 = (row.GetRowField(ExlField_CCShipyardUP.Info_2).ToString());
						info3 = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_CCShipyardUP.Info_3).ToString());
						if (info1 == "0" || info1 == "-1")
						{
							info1 = string.Empty;
						}
						if (info2 == "0" || info2 == "-1")
						{
							info2 = string.Empty;
						}
						if (info3 == "0" || info3 == "-1")
						{
							info3 = string.Empty;
						}
						if (level == buildinginfo.level)
						{
							win.SetInfoValueLabelFourCenter(level.ToString(), info1, info2, info3, true, false, level);
						}
						else
						{
							win.SetInfoValueLabelFourCenter(level.ToString(), info1, info2, info3, false, false, level);
						}
					}
				}
				break;
			case (int)PBBuildingType.BUILD_DD_SHIPYARD:
				{
					win.SetDesBottom(ExlDataMgr.GetText(5033));
					ExlRow row = null;
					int level = 0;
					string info1 = string.Empty;
					string info2 = string.Empty;
					string info3 = string.Empty;
					for (int i = 0; i < ExlDataMgr.DDShipyardUP.GetRowCount(); i++)
					{
						row = ExlDataMgr.DDShipyardUP.GetRowByIndex(i);
						level = (int)row.GetRowField(ExlField_DDShipyardUP.Level);
						info1 = row.GetRowField(ExlField_DDShipyardUP.Info_1).ToString();
						info2 = (row.GetRowField(ExlField_DDShipyardUP.Info_2).ToString());
						info3 = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_DDShipyardUP.Info_3).ToString());
						if (info1 == "0" || info1 == "-1")
						{
							info1 = string.Empty;
						}
						if (info2 == "0" || info2 == "-1")
						{
							info2 = string.Empty;
						}
						if (info3 == "0" || info3 == "-1")
						{
							info3 = string.Empty;
						}
						if (level == buildinginfo.level)
						{
							win.SetInfoValueLabelFourCenter(level.ToString(), info1, info2, info3, true, false, level);
						}
						else
						{
							win.SetInfoValueLabelFourCenter(level.ToString(), info1, info2, info3, false, false, level);
						}
					}
				}
				break;
            default:
                break;
        }
    }

    /// <summary>
    /// Public entry point that sends the same guide call as SendGuide, without any delay.
    /// </summary>
    public void ClickToGuide()
    {
        Game.C2CGuide();
    }
}
