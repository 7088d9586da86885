/*
 * Fills the requirement window for a building's next level and hands the totals to the shared
 * header panel. Init takes upgrade row level + 1 and adds table rows in order: description,
 * requirement header, build-queue time, prerequisite buildings, items, stone and wood, then the
 * reward header, one type-specific stat, hero XP and power. While adding cost rows it sums the
 * gold needed for each, then passes that total and the build state from CityBuildNeedChecker to
 * BuildingUI.Init. The cached row and item ids let OnEnable recompute the gold with RefreshGold,
 * which does nothing until Init has set line.
 */
using UnityEngine;
using System;
using net_pb;

public class CityBuildingRequirementUIMgr : MonoBehaviour{

    public GameObject grid;
    public CityBuildingUIMgr BuildingUI;
    public GameObject Des;
    public GameObject Require;
    public GameObject Reward;
    public UIScrollView ScrollView;
    /// <summary>
    /// Upgrade row for level + 1. It stays null until Init finds one, and while null OnEnable does
    /// nothing beyond the RefreshGold call.
    /// </summary>
    ExlRow line;
    S2CBuildingInfo buildinginfo;
    string upgradeDataName;
    /// <summary>
    /// Item ids and counts from the row, kept so RefreshGold can price them again; an id of -1
    /// means an empty slot.
    /// </summary>
    int needItemId1;
    int needItemNum1;
    int needItemId2;
    int needItemNum2;
    int needItemId3;
    int needItemNum3;
    GameObject item;
    /// <summary>
    /// Row-name counter shared by all table children. Starting at 100 keeps names three digits
    /// long, so string order matches creation order up to Item999.
    /// </summary>
    int index = 100;

    public void OnEnable()
    {
        RefreshGold();

        // Only after Init has loaded a row does re-enabling touch the header buttons, passing
        // state 0.
        if (line != null)
        {
            int state = 0;
            BuildingUI.SetActiveState(state);
        }
    }
    void Start()
    {
        // Both reposition calls are deferred to a later update, so layout happens after the rows
        // added in Init.
        grid.GetComponent<UITable>().RepositionLate();
        ScrollView.RepositionLate();
    }

    void SetName(GameObject go)
    {
        go.name = "Item" + index;
        index++;
    }
    GameObject SetItem()
    {
        // Adds a requirement or reward row from the item prefab under grid and names it. item must
        // be loaded first, which Init does before its first SetItem call.
        GameObject go = NGUITools.AddChild(grid,item);
        SetName(go);
        return go;
    }

    public void Init(S2CBuildingInfo info, BuildingCreateOrUpgradeState state)
    {
        this.buildinginfo = info;

        ExlRow exlRow_Building = ExlDataMgr.Building.GetRowById(info.type);
        int textInt = -1;
        if (exlRow_Building != null)
        {
             textInt = (int)exlRow_Building.GetRowField(ExlField_Building.Tip);
        }
        // -1 means no tip. The description block is then collapsed rather than removed, with a
        // transparent sprite, detached anchors, height 1 and a hidden label, and it keeps its old
        // name.
        if (textInt != -1)
        {
            Des.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(textInt);
            SetName(Des);
        }
        else
        {
            Des.GetComponentInChildren<UISprite>().color = new Color(0f, 0f, 0f, 0f);
            // Detaching the anchors before setting the height keeps them from sizing the sprite to
            // its targets.
            Des.GetComponentInChildren<UISprite>().topAnchor.target = null;
            Des.GetComponentInChildren<UISprite>().bottomAnchor.target = null;
            Des.GetComponentInChildren<UISprite>().leftAnchor.target = null;
            Des.GetComponentInChildren<UISprite>().rightAnchor.target = null;
            Des.GetComponentInChildren<UISprite>().ResetAnchors();
            Des.GetComponentInChildren<UISprite>().UpdateAnchors();
            Des.GetComponentInChildren<UISprite>().height = 1;
            Des.GetComponentInChildren<UILabel>().gameObject.SetActive(false);
        }
        SetName(Require);
        item = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingRequirementItem");
        // A non-null entry for the building queue adds a queue-time row first.
        PBQueueTimeInfo queuetimeinfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BUILDING, -1);
        if (queuetimeinfo != null)
        {
            SetItem().GetComponent<CityBUildingRequireItemMgr>().InitQueueTimeRequire(queuetimeinfo, (int)BuildingCreateOrUpgradeState.EUpgrade);
        }

        upgradeDataName = (string)exlRow_Building.GetRowField(ExlField_Building.Upgrade);
        ExlData exlData_upgradeData = ExlDataMgr.GetDataByName(upgradeDataName);
        // level + 1 picks the row for the level being built: level 0 reads row 1, and level 4
        // reads row 5.
        line = exlData_upgradeData.GetRowById(info.level + 1);
        int allGold = 0;
        if (line!=null)
        {
            int buildingId = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_1);

            // -1 means no prerequisite building in that slot; the same holds for the second slot.
            if (buildingId != -1)
            {
                int buildingLevel = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_1_lv);
                SetItem().GetComponent<CityBUildingRequireItemMgr>().InitBuildingRequire(buildingId, buildingLevel);
            }
            int buildingId2 = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_2);
            if (buildingId2 != -1)
            {
                int buildingLevel2 = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_2_lv);
                SetItem().GetComponent<CityBUildingRequireItemMgr>().InitBuildingRequire(buildingId2, buildingLevel2);
            }

            int itemId1Pos = 0;
            int itemNum1Pos = 0;
            int itemId2Pos = 0;
            int itemNum2Pos = 0;
            int itemId3Pos = 0;
            int itemNum3Pos = 0;

            // Item columns are found by header name, because each building type loads its own
            // upgrade table by name.
            exlData_upgradeData.GetFieldByName("NeedItemID_1", out itemId1Pos);
            exlData_upgradeData.GetFieldByName("NeedItemNum_1", out itemNum1Pos);
            exlData_upgradeData.GetFieldByName("NeedItemID_2", out itemId2Pos);
            exlData_upgradeData.GetFieldByName("NeedItemNum_2", out itemNum2Pos);
            exlData_upgradeData.GetFieldByName("NeedItemID_3", out itemId3Pos);
            exlData_upgradeData.GetFieldByName("NeedItemNum_3", out itemNum3Pos);

            needItemId1 = (int)line.GetRowField(itemId1Pos);
            needItemNum1 = (int)line.GetRowField(itemNum1Pos);
            needItemId2 = (int)line.GetRowField(itemId2Pos);
            needItemNum2 = (int)line.GetRowField(itemNum2Pos);
            needItemId3 = (int)line.GetRowField(itemId3Pos);
            needItemNum3 = (int)line.GetRowField(itemNum3Pos);

            ResourceType itemResType = ResourceType.RallyBook;
            if (needItemId1 != -1)
            {
                SetItem().GetComponent<CityBUildingRequireItemMgr>().InitItemRequire(needItemId1, needItemNum1, itemResType, (int)BuildingCreateOrUpgradeState.ENormal);
                // Each shown requirement adds its gold price. RefreshGold repeats the same sum, so
                // the two must change together.
                allGold += CityBuildNeedChecker.GetNeedItemGold(needItemId1, needItemNum1);
            }

            if (needItemId2 != -1)
            {
                SetItem().GetComponent<CityBUildingRequireItemMgr>().InitItemRequire(needItemId2, needItemNum2, itemResType, (int)BuildingCreateOrUpgradeState.ENormal);
                allGold += CityBuildNeedChecker.GetNeedItemGold(needItemId2, needItemNum2);
            }
            if (needItemId3 != -1)
            {
                SetItem().GetComponent<CityBUildingRequireItemMgr>().InitItemRequire(needItemId3, needItemNum3, itemResType, (int)BuildingCreateOrUpgradeState.ENormal);
                allGold += CityBuildNeedChecker.GetNeedItemGold(needItemId3, needItemNum3);
            }

            int stone = (int)line.GetRowField(ExlField_UpgradeCommon.NeedStone);
            // A zero stone or wood cost adds neither a row nor gold.
            if (stone!=0)
	        {
                SetItem().GetComponent<CityBUildingRequireItemMgr>().InitResoureceRequire(ResourceType.EStone, stone);

                allGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone, stone);
	        }
            int wood = (int)line.GetRowField(ExlField_UpgradeCommon.NeedWood);
            if (wood!=0)
            {
                SetItem().GetComponent<CityBUildingRequireItemMgr>().InitResoureceRequire(ResourceType.EWood, wood);

                allGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood, wood);
            }
            
            // Queue-time gold is added for every building with a row, not only when the queue row
            // above was shown.
            allGold += CityBuildNeedChecker.GetNeedQueueTimeGold(info);
            // CheckBuildState's result becomes the header's button state; see
            // CityBuildingUIMgr.Init.
            BuildingUI.Init(info, state, CityBuildNeedChecker.CheckBuildState(line, upgradeDataName), allGold);
            SetName(Reward);
            // Adds one type-specific reward row. Speeds and capacities show the gain over the
            // current level, hourly income shows the full value, the watch tower shows its info
            // text, and Abyss adds nothing.
            if (info.type== (int)FixedCityBuildingType.EAcademy)
            {
                // isPercent keeps its default of true here, so the stored value is divided by 100
                // before display.
                SetItemRewardPer(0, ExlField_AcademyUP.ResearchSpeedText, ExlField_AcademyUP.ResearchSpeed, (int)info.level, line, exlData_upgradeData);
            }
            else if (info.type == (int)FixedCityBuildingType.EBarracks)
            {
                SetItemRewardPer(0, ExlField_BarracksUP.TrainingSpeedText, ExlField_BarracksUP.TrainingSpeed, (int)info.level, line, exlData_upgradeData);
            }
            else if (info.type == (int)FixedCityBuildingType.EOven || info.type == (int)FixedCityBuildingType.ESawmill 
                || info.type == (int)FixedCityBuildingType.EFarmland || info.type == (int)FixedCityBuildingType.EEconomyCenter)
	        {
                SetItemReward(0, ExlField_FarmUP.HourlyIncomeText, ExlField_FarmUP.HourlyIncome, line);
	        }
            else if (info.type == (int)FixedCityBuildingType.EHallOfWar)
	        {
                SetItemRewardPer(0, ExlField_HallOfWarUP.RallyCapacityText, ExlField_HallOfWarUP.RallyCapacity, (int)info.level, line, exlData_upgradeData,false);
	        }
            else if (info.type == (int)FixedCityBuildingType.EHospital)
            {
                SetItemRewardPer(0, ExlField_HospitalUP.HospitalCapacityText, ExlField_HospitalUP.HospitalCapacity, (int)info.level, line, exlData_upgradeData,false);
            }
        
            else if (info.type == (int)FixedCityBuildingType.EMarketplace)
            {
                SetItemRewardPer(0, ExlField_MarketplaceUP.ResourcesHelpCapacityText, ExlField_MarketplaceUP.ResourcesHelpCapacity, (int)info.level, line, exlData_upgradeData, false);
            }
            else if (info.type == (int)FixedCityBuildingType.EAbyss)
            {
            }
            else if (info.type == (int)FixedCityBuildingType.EBase)
	        {
                SetItemRewardPer(0, ExlField_BaseUP.MarchCapacityText, ExlField_BaseUP.MarchCapacity, (int)info.level, line, exlData_upgradeData, false);
	        }
            else if (info.type == (int)FixedCityBuildingType.EVilla)
	        {
                SetItemRewardPer(0, ExlField_VillaUP.TrainCapacityText, ExlField_VillaUP.TrainCapacity, (int)info.level, line, exlData_upgradeData, false);
	        }
            else if (info.type == (int)FixedCityBuildingType.EWall)
	        {
                SetItemRewardPer(0, ExlField_WallUp.MaxTrapCountText, ExlField_WallUp.MaxTrapCount, (int)info.level, line, exlData_upgradeData, false);
	        }
            else if (info.type == (int)FixedCityBuildingType.EWatchTower)
            {
                string showString = line.GetRowField(ExlField_WatchTower.InfoText).ToString();
                if (!String.IsNullOrEmpty(showString) && showString != "0")
                {
                    SetItem().GetComponent<CityBUildingRequireItemMgr>().InitReward( 0, showString);
                }
               
            }

            // Slot 1 is hero XP and slot 2 is power; both follow the stat row and are added for
            // every type.
            SetItemPowerOrHeroXp(1, ExlField_UpgradeCommon.HeroXp, (int)info.level, line, exlData_upgradeData);
            SetItemPowerOrHeroXp(2, ExlField_UpgradeCommon.Power, (int)info.level, line, exlData_upgradeData);

        }

        // Runs even when no upgrade row exists.
        Game.C2CGuide();
    }

    void RefreshGold()
    {
        if (line!=null)
        {
            int allGold = 0;

            if (needItemId1 != -1)
            {
                allGold += CityBuildNeedChecker.GetNeedItemGold(needItemId1, needItemNum1);
            }

            if (needItemId2 != -1)
            {
                allGold += CityBuildNeedChecker.GetNeedItemGold(needItemId2, needItemNum2);
            }
            if (needItemId3 != -1)
            {
                allGold += CityBuildNeedChecker.GetNeedItemGold(needItemId3, needItemNum3);
            }

            int  stone = (int)line.GetRowField(ExlField_UpgradeCommon.NeedStone);
            if (stone != 0)
            {
                allGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone, stone);
            }
            int  wood = (int)line.GetRowField(ExlField_UpgradeCommon.NeedWood);
            if (wood != 0)
            {
                allGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood, wood);
            }

            int ore = (int)line.GetRowField(ExlField_UpgradeCommon.NeedOre);
            allGold += CityBuildNeedChecker.GetNeedQueueTimeGold(buildinginfo);

            // Only the gold label is updated; button states and rows stay as Init built them.
            BuildingUI.GoldLab.text = GameCoinUtil.ToQianFenHaoString(allGold);
        }
    }

    /// <summary>
    /// For hero XP (type 1) the row's full value is shown at any level. For power (type 2) above
    /// level 0 the gain over row level is shown, for example 1200 in row 5 minus 1000 in row 4
    /// gives +200.
    /// </summary>
    void SetItemPowerOrHeroXp(int type,int vIndex,int level,ExlRow line,ExlData data)
    {
        int reward = 0;
        if (level==0)
        {
            reward = (int)line.GetRowField(vIndex);
        }
        else
        {
            // line2 is row level, the current level's row; only the power branch reads it.
            ExlRow line2 = data.GetRowById(level);
            if (type == 1)
            {
                reward = (int)line.GetRowField(vIndex);
            }
            else
            {
                int lastReward = (int)line2.GetRowField(vIndex);
                int thisReward = (int)line.GetRowField(vIndex);
                reward = thisReward - lastReward;
            }
        }
           
        string rewardString = "+" + GameCoinUtil.ToQianFenHaoString(reward);
        if (type == 1)
        {
            rewardString = ExlDataMgr.GetText(1124) + ":" + rewardString;
        }
        else if (type == 2)
        {
            rewardString = ExlDataMgr.GetText(1313) + rewardString;
        }
        SetItem().GetComponent<CityBUildingRequireItemMgr>().InitReward(type, rewardString);
    }

    void SetItemReward(int type, int tIndex, int vIndex, ExlRow line)
    {
        // tips is a format string whose {0} receives the formatted full value of the current row,
        // with no difference taken from the previous level.
        string tips = line.GetRowField(tIndex).ToString();
        int visible = (int)line.GetRowField(vIndex);
        string value = GameCoinUtil.ToQianFenHaoString(visible);
        string rewardString = string.Format(tips, value);
        SetItem().GetComponent<CityBUildingRequireItemMgr>().InitReward(type, rewardString);
    }

    /// <summary>
    /// Shows the gain from row level to row level + 1: at level 2, 1500 in row 3 and 1000 in row 2
    /// give 500. At level 0 the full row 1 value is used, and a missing previous row leaves 0.
    /// </summary>
    void SetItemRewardPer(int type, int tIndex, int vIndex, int level, ExlRow line, ExlData data, bool isPercent = true)
    {
        string tips = line.GetRowField(tIndex).ToString();
        int visible = 0;
        if (level == 0)
        {
            visible = (int)line.GetRowField(vIndex);
        }
        else
        {
            ExlRow line2 = data.GetRowById(level);
            if (line2 != null)
            { 
                int lastItem = (int)line2.GetRowField(vIndex);
                int thisItem = (int)line.GetRowField(vIndex);
                visible = thisItem - lastItem;
            }
        }

        string rewardString = string.Empty;

        if (isPercent)
        {
            // Integer division drops the remainder, so 1550 becomes 15.
            rewardString = string.Format(tips, GameCoinUtil.ToQianFenHaoString(visible / 100));
        }
        else
        {
            rewardString = string.Format(tips, GameCoinUtil.ToQianFenHaoString(visible));
        }
        SetItem().GetComponent<CityBUildingRequireItemMgr>().InitReward(type, rewardString);
    }
}
