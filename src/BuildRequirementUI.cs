/*
 * Shows what a building needs for its next upgrade and what that upgrade gives. Init reads the
 * building-table row for the building type and then the upgrade table named by that row. It uses
 * the level+1 row for the requirements and the current-level row as the baseline for reward
 * increases. Requirement rows go into TopRequireGrid and reward rows into CenterRewardGrid; both
 * are pooled, and UpBuildingInit hides every child first so hidden rows are reused before new
 * prefabs are instantiated. While enabled, the panel follows the game's queue-time events to swap
 * the upgrade button for a countdown, and RefreshGold recomputes the gold total shown on
 * BuildingUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using net_pb;
using MHSZ;

public class BuildRequirementUI : MonoBehaviour
{

    /// <summary>
    /// Fixed display width in pixels for the building icon; SetLogoSize derives the height from the
    /// texture's aspect ratio.
    /// </summary>
    private const int logoWidth = 130;

    public GameObject TopRequireGrid;
    public GameObject CenterRewardGrid;
    public BuildingRequirementUpUI BuildingUI;
    public GameObject UpgradeBtnBottom;
    public GameObject Require;
    public GameObject Reward;
    public UILabel nameLabel;
    public UILabel detailLabel;
    public UITexture Icon;
    public UITexture TypeIcon;
    
    /// <summary>
    /// Land id that is matched against args.values[0] of type-1 queue entries; it is assigned only
    /// in Init when reInfo is passed.
    /// </summary>
    int curLandId;
    GameObject buildingrewarditem;
    /// <summary>
    /// Upgrade-table row for level + 1, the source of costs, boosts, power and skill unlocks; while
    /// it is null, OnEnable skips the state check and RefreshGold does nothing.
    /// </summary>
    private ExlRow line;
    /// <summary>
    /// Row for the current level, used as the baseline so that boosts and power are shown as the
    /// increase over it.
    /// </summary>
    private ExlRow curLine;
    /// <summary>
    /// Last building info given to Init; QueueTimeUpdate changes its state and rebuilds the panel
    /// with it, and RefreshGold prices its queue time.
    /// </summary>
    [HideInInspector]
    public S2CBuildingInfo buildinginfo ;
    /// <summary>
    /// Name of the upgrade table, taken from the building row; it keeps the previous call's value
    /// if the building row is missing.
    /// </summary>
    private string upgradeDataName ;
    /// <summary>
    /// Icon paths from the building row's Res_1 to Res_3 columns, used in that order for the three
    /// boost reward rows.
    /// </summary>
    private string InfoRes1;
    private string InfoRes2;
    private string InfoRes3;
    /// <summary>
    /// Current-level boost values, reset to zero by Init before each read, so a missing curLine
    /// yields the full next-level value as the increase.
    /// </summary>
    private int curInfo1Num = 0;
    private int curInfo2Num = 0;
    private int curInfo3Num = 0;
    private int curPower = 0;
    /// <summary>
    /// Item ids and counts that RefreshGold prices; Init fills only the first pair, and -1 means no
    /// item.
    /// </summary>
    private int needItemId1 = -1;
    private int needItemId2 = -1;
    private int needItemId3 = -1;
    private int needItemNum1;
    private int needItemNum2;
    private int needItemNum3;

    /// <summary>
    /// Set in Awake to the most recently woken instance.
    /// </summary>
    public static BuildRequirementUI CB;

    [HideInInspector]
    public bool QueueTimeState = false;
    /// <summary>
    /// The queue time bottom.
    /// </summary>
    QueueTimeBuildList QueueTimeBottom;
    /// <summary>
    /// Holds args.values[3], parsed from the matching queue update.
    /// </summary>
    private int _ags;
    /// <summary>
    /// Cached requirement-row prefab, loaded the first time GetFreeItem finds no hidden row to
    /// reuse.
    /// </summary>
    private GameObject item;
    /// <summary>
    /// The index.
    /// </summary>
    private int index = 101;
    /// <summary>
    /// The total item.
    /// </summary>
    private List<CityBUildingRequireItemMgr> totalItem = new List<CityBUildingRequireItemMgr>();
    /// <summary>
    /// Pools of every requirement and reward row created; rows are only hidden and reshown, never
    /// taken out of the lists.
    /// </summary>
    private List<BuildingRewardItem> totalReward = new List<BuildingRewardItem>();



    /// <summary>
    /// Publishes this instance through CB when the component wakes.
    /// </summary>
    void Awake()
    {
        CB = this;
    }


    /// <summary>
    /// Raises the enable event.
    /// </summary>
    public void OnEnable()
    {
        // Handlers are added here and removed in OnDisable, so repeated enable and disable cycles
        // don't stack duplicate subscriptions.
        Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += QueueTimeFinish;

        // Reprices the gold total each time the panel reappears, since owned resources may have
        // changed, then re-evaluates the upgrade state against the cached next-level row.
        RefreshGold();
        if (line != null)
        {
            int isoverNum = CityBuildNeedChecker.CheckBuildUpState(line,upgradeDataName);
            BuildingUI.SetActiveState(isoverNum);
        }
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish -= QueueTimeFinish;
    }

    /// <summary>
    /// Queue times the finish.
    /// </summary>
    /// <param name="type">Type.</param>
    void QueueTimeFinish(QueueTimeType type)
    {
        // Any finished queue closes the upgrade info window; only a building queue also brings the
        // upgrade button back.
        WorldUIMain.Instance.CloseUIWindow(UIWindow.EWnd.EUpgradeInfoUI);
        if (type == QueueTimeType.QUEUE_BUILDING)
        {
            UpgradeBtnBottom.SetActive(true);
        }
    }

    /// <summary>
    /// Queue times the update.
    /// </summary>
    /// <param name="ays">Ays.</param>
    void QueueTimeUpdate(PBQueueTimeInfo ays)
    {
        // Acts only on type-1 entries whose first argument is this land id: it hides the upgrade
        // button, shows the countdown, sets state to 3 and rebuilds the panel.
        if (ays.type == 1 && int.Parse(ays.args.values[0]) == curLandId)
        {
            UpgradeBtnBottom.SetActive(false);
            _ags = int.Parse(ays.args.values[3]);
            AddQueueTime();
            buildinginfo.state=3;
            UpBuildingInit(buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);
        }
    }

    /// <summary>
    /// Adds the queue time.
    /// </summary>
    void AddQueueTime()
    {

        PBQueueTimeInfo info = null;
        // Takes the first type-1 queue entry for this land; if there is none, the method returns
        // and leaves the button as it is.
        foreach (PBQueueTimeInfo item in Game.QueTimeMgr.QueueTimeList)
        {
            if (item.type == 1 && int.Parse(item.args.values[0]) == curLandId)
            {
                info = item;
                break;
            }
        }
        if (info == null) return;

        if (info.type == 1 && int.Parse(info.args.values[0]) == curLandId)
        {                
            // The countdown widget is instantiated once as a child of this panel and reused on
            // later calls.
            if (QueueTimeBottom == null)
            {
                GameObject prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CreateBuildTimeUI");
                GameObject newobj = NGUITools.AddChild(this.gameObject, prefab);
                QueueTimeBottom = newobj.GetComponent<QueueTimeBuildList>();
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

    void SetName(GameObject go)
    {
        // Names new rows Item101, Item102 and so on from the shared counter; the same counter is
        // also passed to SetBgTitle and to InitReward.
        go.name = "Item" + index;
        index++;
    }

    /// <summary>
    /// Gets the free item.
    /// </summary>
    /// <returns>The free item.</returns>
    private CityBUildingRequireItemMgr GetFreeItem()
    {

        // Reactivates and returns the first hidden row, skipping null entries; only when no row is
        // hidden is a new one instantiated under TopRequireGrid and added to the pool.
        foreach (CityBUildingRequireItemMgr itm in totalItem)
        {
            if (itm != null)
            {
                if (!itm.gameObject.activeSelf)
                {
                    itm.gameObject.SetActive(true);
                    return itm;
                }
            }
        }
        if (item == null)
        {
            item = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingRequirementItemRes");
        }
        GameObject itemList = NGUITools.AddChild(TopRequireGrid, item);
        if (itemList == null) Debug.LogError("Load itemList is null...");
        SetName(itemList);
        CityBUildingRequireItemMgr m = itemList.GetComponent<CityBUildingRequireItemMgr>();
        totalItem.Add(m);

        return m;
    }

    private BuildingRewardItem GetFreeRewardObj()
    {

        // Same pooling as GetFreeItem, but for reward rows under CenterRewardGrid.
        foreach (BuildingRewardItem itm in totalReward)
        {
            if (itm != null)
            {
                if (!itm.gameObject.activeSelf)
                {
                    itm.gameObject.SetActive(true);
                    return itm;
                }
            }
        }
        if (buildingrewarditem == null)
        {
            buildingrewarditem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingRewardItemRes");
        }
        GameObject itemList = NGUITools.AddChild(CenterRewardGrid, buildingrewarditem);
        SetName(itemList);
        BuildingRewardItem m = itemList.GetComponent<BuildingRewardItem>();
        totalReward.Add(m);

        return m;
    }
    
    /// <summary>
    /// Sets the reward item.
    /// </summary>
    /// <returns>The reward item.</returns>
    /// <param name="item">Item.</param>
    private GameObject SetRewardItem(GameObject item)
    {
        // Instantiates the given prefab under TopRequireGrid with the next sequential name; the
        // copy is not added to either pool.
        GameObject itemList = NGUITools.AddChild(TopRequireGrid, item);
        SetName(itemList);
        return itemList;
    }
    
    /// <summary>
    /// Ups the building init.
    /// </summary>
    /// <param name="info">Info.</param>
    /// <param name="state">State.</param>
    public void UpBuildingInit(S2CBuildingInfo info, BuildingCreateOrUpgradeState state)
    {
        // Hides every child of both grids so that Init reuses them through the pools instead of
        // stacking new rows; Init does not clear the grids itself.
        for (int i = 0; i < TopRequireGrid.transform.childCount; i++)
        {

            TopRequireGrid.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int j = 0; j < CenterRewardGrid.transform.childCount; j++)
        {

            CenterRewardGrid.transform.GetChild(j).gameObject.SetActive(false);
        }
     
        Init(info, state);
        Game.C2CGuide();
    }

    /// <summary>
    /// Sets the size of the logo.
    /// </summary>
    /// <param name="logo">Logo.</param>
    void SetLogoSize(UITexture logo)
    {
        // The integer arithmetic runs before the conversion to float: a texture 512 wide and 256
        // high gives 130*256/512 = 65, so the icon becomes 130 by 65.
        float height = logoWidth * logo.mainTexture.height / logo.mainTexture.width;
        logo.height = (int)height;
        logo.width = logoWidth;
    }

    /// <summary>
    /// Shows the text color.
    /// </summary>
    /// <param name="type">Type.</param>
    void ShowTextColor(int type)
    {
        // Sets the name and detail colors for building types 10, 11 and 12; any other type keeps
        // the current colors.
        switch (type)
        {
            case 10:
                nameLabel.color = new Color(0.8862745f, 0.7607843f, 0.38039216f);
                detailLabel.color = new Color(0.6117647f, 0.49803922f, 0.28235295f);
                break;
            case 11:
                nameLabel.color = new Color(0.29411766f, 0.7137255f, 0.94509804f);
                detailLabel.color = new Color(0.27450982f, 0.44313726f, 0.49019608f);
                break;
            case 12:
                nameLabel.color = new Color(0.5568628f, 0.9098039f, 1f);
                detailLabel.color = new Color(0.80784315f, 0.9882353f, 1f);
                break;
            default:
                break;
        }
    }


    /** 初始化 */
    public void Init(S2CBuildingInfo info, BuildingCreateOrUpgradeState state, BuildingInfo reInfo = null)
    {
        // The reInfo block sets the labels, colors and icons, and it is the only place curLandId
        // is assigned; calls that pass only info keep the previous land id.
        if (reInfo != null)
        {
            nameLabel.text = reInfo.BuildingName;
            detailLabel.text = reInfo.DetailString;
            ShowTextColor(reInfo.BuildingType);
            curLandId = info.id;

            if (reInfo.BuildingType == 10)
            {
                // Types 10, 11 and 12 each get their own building and resource textures; other
                // types keep the previous textures, but SetLogoSize still rescales the icon.
                Icon.mainTexture = GameAssetCache.LoadTexture("Textures/City/BuildingIcon/Nuclear") as Texture;
                TypeIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/ZY-uranium") as Texture;
            }
            else if (reInfo.BuildingType == 11)
            {
                Icon.mainTexture = GameAssetCache.LoadTexture("Textures/City/BuildingIcon/Oil") as Texture;
                TypeIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/ZY-oil") as Texture;

            }
            else if (reInfo.BuildingType == 12)
            {
                Icon.mainTexture = GameAssetCache.LoadTexture("Textures/City/BuildingIcon/Electricity") as Texture;
                TypeIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/ZY-electric") as Texture;
            }
            SetLogoSize(Icon);
        }
        if (info != null)
        {
            Require.SetActive(true);
            Reward.SetActive(true);



            // Runs before buildinginfo is replaced and before the max-level check, so the
            // countdown also appears for a building at the level cap.
            AddQueueTime();
            buildinginfo = info;

            // At or above the level read from config arg 11, only the max-level view is shown, and
            // no requirement or reward rows are built.
            if (buildinginfo.level >= int.Parse(ExlField_GameConfig.GetArg1(11)))
            {
             
                BuildingUI.InitByBuildingMaxLev(info);

                return;
            }
            ExlRow row = ExlDataMgr.Building.GetRowById(info.type);


            var x = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING);

            // A building-queue requirement row is added when two or more building queues run, or
            // when exactly one runs and CheckBuildQueueTime returns false; with none running,
            // nothing is added.
            if (x != null)
            {
                if (x.Count == 1)
                {
                    if (CheckBuildQueueTime() == false)
                    {
                        CityBUildingRequireItemMgr m5 = GetFreeItem();
                        m5.InitQueueTimeRequire(null, 1);
                        m5.SetBgTitle(index);
                    }
                }
                else if (x.Count > 1)
                {
                    CityBUildingRequireItemMgr m5 = GetFreeItem();
                    m5.InitQueueTimeRequire(null, 1);
                    m5.SetBgTitle(index);
                }
            }



            // When the building row is missing, upgradeDataName and the icon paths keep the values
            // from the previous call.
            if (row != null)
            {
                upgradeDataName = (string)row.GetRowField(ExlField_Building.Upgrade);
                InfoRes1 = row.GetRowField(ExlField_Building.Res_1).ToString();
                InfoRes2 =row.GetRowField(ExlField_Building.Res_2).ToString();
                InfoRes3 = row.GetRowField(ExlField_Building.Res_3).ToString();


            }
            ExlData data = ExlDataMgr.GetDataByName(upgradeDataName);

            // At level 4, line is row 5 and curLine is row 4.
            line = data.GetRowById(info.level + 1);
            curLine = data.GetRowById(info.level);

            // Running gold sum of every priced requirement below plus the queue-time gold; it is
            // passed to BuildingUI.Init.
            int goldTemp = 0;

            // Run with the table name before any ExlField_BuildingUpgradeCommon column is read
            // from line.
            ExlField_BuildingUpgradeCommon.Init(upgradeDataName);

            if (line != null)
            {
                // Each nonzero cost adds one requirement row and its gold price; NeedNum_1 is
                // shown as EWood, NeedNum_2 as EStone and NeedNum_3 as ESilver, the same mapping
                // RefreshGold uses.
                int resStone = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_1);
                if (resStone != 0)
                {
                    GetFreeItem().InitResoureceRequire(ResourceType.EWood, resStone);
                    goldTemp = goldTemp + CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood, resStone);
                }

                int resWood = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_2);
                if (resWood != 0)
                {
                    GetFreeItem().InitResoureceRequire(ResourceType.EStone, resWood);
                    goldTemp = goldTemp + CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone, resWood);
                }

                int resSilver = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_3);
                if (resSilver != 0)
                {
                    GetFreeItem().InitResoureceRequire(ResourceType.ESilver, resSilver);
                    goldTemp = goldTemp + CityBuildNeedChecker.GetNeedResGold(ResourceType.ESilver, resSilver);
                }
                
                // A required building of -1 means no prerequisite row; otherwise the row shows the
                // building type and the level needed.
                int needBuildingType = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedBuilding);
                if (needBuildingType != -1)
                {
                    int buildinglvl = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedBuildingLv);

                    GetFreeItem().InitBuildingRequire(needBuildingType, buildinglvl);
                }

                int needItem = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedItem);
                // needItemId1 is overwritten on every call, so a -1 from the table also drops the
                // item from RefreshGold; needItemNum1 changes only when an item is required.
                needItemId1 = needItem;
                var nreedType = ResourceType.RallyBook;
                if (needItem != -1)
                {
                    int needItemNum = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedItemNum);
                    needItemNum1 = needItemNum;
                    GetFreeItem().InitItemRequire(needItem, needItemNum, nreedType);
                    goldTemp = goldTemp + CityBuildNeedChecker.GetNeedItemGold(needItem, needItemNum);
                }
                
                goldTemp = goldTemp + CityBuildNeedChecker.GetNeedQueueTimeGold(info);
                // BuildingUI receives the upgrade state checked against line and the gold total
                // accumulated above.
                BuildingUI.Init(info, state, CityBuildNeedChecker.CheckBuildUpState(line,null), goldTemp);

                int infoType1 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.Boosts_1);
                int infoType2 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.Boosts_2);
                int infoType3 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.Boosts_3);

                int info1Num = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_1);
                int info2Num = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_2);
                int info3Num = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_3);

                // At level 0 or with no current row, the cur* fields are zero.
                curInfo1Num = curInfo2Num = curInfo3Num = this.curPower = 0;
                if (curLine != null)
                {
                    curInfo1Num = (int)curLine.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_1);
                    curInfo2Num = (int)curLine.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_2);
                    curInfo3Num = (int)curLine.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_3);

                    this.curPower = (int)curLine.GetRowField(ExlField_BuildingUpgradeCommon.Power);
                }


                int skill1 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.UnlockSkill_1);
                int skill2 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.UnlockSkill_2);
                int skill3 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.UnlockSkill_3);
                string soldPath = "Textures/Item/Get/TY-zaochuanshuliang";
                int curPower = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.Power);
                // Power is shown as the gain, next-level power minus current power: 1200 against
                // 900 shows +300. The local curPower hides the field, so the field is read through
                // this.
                int power = curPower - this.curPower;

                SetRewardTitle(ExlDataMgr.GetText(4840),
                    "+" + GameCoinUtil.ToQianFenHaoString(power), soldPath);


                // Each boost slot with an id other than -1 and an existing RoleBoosts row adds a
                // reward row showing the increase over the current level; ValueType 0 shows a
                // plain number, and any other ValueType shows a percentage.
                if (infoType1 != -1)
                {
                    ExlRow rboost1 = ExlDataMgr.RoleBoosts.GetRowById(infoType1);
                    if (rboost1 != null)
                    {
                        int valueType1 = (int)rboost1.GetRowField(ExlField_RoleBoosts.ValueType);
                        string title1 = ExlDataMgr.GetTranslation((string)rboost1.GetRowField(ExlField_RoleBoosts.BoostsName));
                        int Itemnum1 = info1Num - curInfo1Num;
                        string numStr1 = string.Empty;
                        if (valueType1 == 0)
                        {
                            numStr1 = GameCoinUtil.ToQianFenHaoString(Itemnum1);
                        }
                        else
                        {
                            // The percentage is computed in float: 1500 / 10000 * 100 = 15, giving
                            // 15%, and a gain of 125 prints as 1.25%.
                            numStr1 = ((float)(Itemnum1 * 1f / 10000f) * 100).ToString() + "%";
                        }
                        // Slot 1 uses the Res_1 icon path; slots 2 and 3 use Res_2 and Res_3.
                        SetRewardTitle(title1, numStr1, InfoRes1);
                    }
                }
                if (infoType2 != -1)
                {
                    ExlRow rboost2 = ExlDataMgr.RoleBoosts.GetRowById(infoType2);
                    if (rboost2 != null)
                    {
                        int valueType2 = (int)rboost2.GetRowField(ExlField_RoleBoosts.ValueType);
                        string title2 = ExlDataMgr.GetTranslation((string)rboost2.GetRowField(ExlField_RoleBoosts.BoostsName));
                        int Itemnum2 = info2Num - curInfo2Num;
                        string numStr2 = string.Empty;
                        if (valueType2 == 0)
                        {
                            numStr2 = GameCoinUtil.ToQianFenHaoString(Itemnum2);
                        }
                        else
                        {
                            numStr2 = ((float)(Itemnum2 * 1f / 10000f) * 100).ToString() + "%";
                        }
                        SetRewardTitle(title2, numStr2, InfoRes2);
                    }
                }


                if (infoType3 != -1)
                {
                    ExlRow rboost3 = ExlDataMgr.RoleBoosts.GetRowById(infoType3);
                    if (rboost3 != null)
                    {
                        int valueType3 = (int)rboost3.GetRowField(ExlField_RoleBoosts.ValueType);
                        string title3 = ExlDataMgr.GetTranslation((string)rboost3.GetRowField(ExlField_RoleBoosts.BoostsName));
                        int Itemnum3 = info3Num - curInfo3Num;
                        string numStr3 = string.Empty;
                        if (valueType3 == 0)
                        {
                            numStr3 = GameCoinUtil.ToQianFenHaoString(Itemnum3);
                        }
                        else
                        {
                            numStr3 = ((float)(Itemnum3 * 1f / 10000f) * 100).ToString() + "%";
                        }
                        SetRewardTitle(title3, numStr3, InfoRes3);
                    }
                }








                // Each unlocked skill id other than -1 adds a reward row titled with text 1617 and
                // showing the skill's name and icon.
                if (skill1 != -1)
                {
                    string extraName = ExlField_Skill.GetSkillNameByID(skill1);
                    string icon = ExlField_Skill.GetSkillIconByID(skill1);

                    SetRewardTitle(ExlDataMgr.GetText(1617), extraName, icon);
                }
                if (skill2 != -1)
                {
                    string extraName = ExlField_Skill.GetSkillNameByID(skill2);
                    string icon = ExlField_Skill.GetSkillIconByID(skill2);
                    SetRewardTitle(ExlDataMgr.GetText(1617), extraName, icon);
                }
                if (skill3 != -1)
                {
                    string extraName = ExlField_Skill.GetSkillNameByID(skill3);
                    string icon = ExlField_Skill.GetSkillIconByID(skill3);
                    SetRewardTitle(ExlDataMgr.GetText(1617), extraName, icon);
                }


                // Relays out both tables after rows were hidden, reused or added; this happens
                // only when the building row existed.
                TopRequireGrid.GetComponent<UITable>().RepositionLate();
                CenterRewardGrid.GetComponent<UITable>().RepositionLate();
            }
        }
    }

    /// <summary>
    /// Checks the build queue time.
    /// </summary>
    /// <returns><c>true</c>, if build queue time was checked, <c>false</c> otherwise.</returns>
    private bool CheckBuildQueueTime()
    {

        // ItemTime is compared in seconds against server milliseconds divided by 1000, so the
        // method returns true while ItemTime is still in the future.
        if (Game.QueTimeMgr.ItemTime > Game.GetServerTimeMs() / 1000)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    int objIndex = 0;
    /// <summary>
    /// Sets the resource panel.
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="ResourceNum">Resource num.</param>
    private void SetObjPanel(ResourceType type, int ResourceNum)
    {
        GameObject newobj = null;
        
        newobj.GetComponent<BuildingRecourcesItem>().InitResoureceRequire(type, ResourceNum);
        // The first three calls place the panel at x = -200, 0 and 200; the counter keeps rising,
        // and later calls leave the position unchanged.
        switch (objIndex)
        {
            case 0:
                newobj.transform.localPosition = new Vector3(-200, 0, 0);
                break;
            case 1:
                newobj.transform.localPosition = new Vector3(0, 0, 0);
                break;
            case 2:
                newobj.transform.localPosition = new Vector3(200, 0, 0);
                break;
            default:
                break;
        }
        objIndex++;
    }

    /// <summary>
    /// Recomputes the gold total with current prices and writes it straight to BuildingUI.GoldLab:
    /// the required items, the three resource costs of line, and the queue-time gold of
    /// buildinginfo.
    /// </summary>
    private void RefreshGold()
    {
        if (line == null)
            return;
        int goldTemp = 0;

        if (needItemId1 != -1)
        {
            goldTemp = goldTemp + CityBuildNeedChecker.GetNeedItemGold(needItemId1, needItemNum1);
        }
        if (needItemId2 != -1)
        {
            goldTemp = goldTemp + CityBuildNeedChecker.GetNeedItemGold(needItemId2, needItemNum2);
        }
        if (needItemId3 != -1)
        {
            goldTemp = goldTemp + CityBuildNeedChecker.GetNeedItemGold(needItemId3, needItemNum3);
        }
        // Re-run with upgradeDataName before the upgrade columns are read, as in Init.
        ExlField_BuildingUpgradeCommon.Init(upgradeDataName);
        int resStone = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_2);
        if (resStone != 0)
        {

            goldTemp = goldTemp + CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone, resStone);
        }

        int resWood = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_1);
        if (resWood != 0)
        {

            goldTemp = goldTemp + CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood, resWood);
        }

        int resSilver = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_3);
        if (resSilver != 0)
        {
            goldTemp = goldTemp + CityBuildNeedChecker.GetNeedResGold(ResourceType.ESilver, resSilver);
        }

        goldTemp = goldTemp + CityBuildNeedChecker.GetNeedQueueTimeGold(buildinginfo);
        BuildingUI.GoldLab.text = GameCoinUtil.ToQianFenHaoString(goldTemp);
    }

    /// <summary>
    /// With level 0 the row's own value is shown; otherwise type 1 still uses the row's value,
    /// while other types subtract the value at the given level, so 500 against 320 gives +180. Type
    /// 1 is prefixed with text 1124 and a colon, and type 2 with text 1313.
    /// </summary>
    private void SetItemPowerOrHeroXp(int type, int vIndex, int level, ExlRow line, ExlData data)
    {
        int vlaue = 0;
        if (level == 0)
        {
            vlaue = (int)line.GetRowField(vIndex);
        }
        else
        {
            ExlRow row = data.GetRowById(level);

            if (type == 1)
            {
                vlaue = (int)line.GetRowField(vIndex);
            }
            else
            {
                int baseAp = (int)row.GetRowField(vIndex);
                int newAp = (int)line.GetRowField(vIndex);

                vlaue = (newAp - baseAp);
            }
        }

        string num = "+" + GameCoinUtil.ToQianFenHaoString(vlaue);

        if (type == 1)
        {
            num = ExlDataMgr.GetText(1124) + ":" + num;
        }
        else if (type == 2)
        {
            num = ExlDataMgr.GetText(1313) + num;
        }
        GetFreeItem().InitReward(type, num);

    }

    private void SetRewardTitle(string title, string val, string resPath)
    {
        // Passes the current name counter to the pooled reward row along with the title, value and
        // icon path.
        GetFreeRewardObj().InitReward(title, val, resPath, index);

    }
    /// <summary>
    /// Sets the item reward.
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="tIndex">T index.</param>
    /// <param name="vIndex">V index.</param>
    /// <param name="line">Line.</param>
    private void SetItemReward(int type, int tIndex, int vIndex, ExlRow line)
    {
        string titleItem = line.GetRowField(tIndex).ToString();
        int val = (int)line.GetRowField(vIndex);

        // The table text is a format string whose {0} receives the formatted value.
        string content = string.Format(titleItem, GameCoinUtil.ToQianFenHaoString(val));
        GetFreeItem().InitReward(type, content);


    }
    /// <summary>
    /// As in SetItemPowerOrHeroXp, level 0 shows the full value and higher levels show the
    /// difference; with isPercent the value is integer-divided by 100 first, so 250 shows as 2.
    /// </summary>
    private void SetItemRewardPer(int type, int tIndex, int vIndex, int level, ExlRow line, ExlData data, bool isPercent = true)
    {
        string titleItem = line.GetRowField(tIndex).ToString();
        int val = 0;
        if (level == 0)
        {
            val = (int)line.GetRowField(vIndex);
        }
        else
        {
            ExlRow row = data.GetRowById(level);
            int leveval = (int)row.GetRowField(vIndex);
            int thisval = (int)line.GetRowField(vIndex);
            val = thisval - leveval;
        }
        string content = string.Empty;
        if (isPercent)
        {
            content = string.Format(titleItem, GameCoinUtil.ToQianFenHaoString(val / 100));
        }
        else
        {
            content = string.Format(titleItem, GameCoinUtil.ToQianFenHaoString(val));
        }



        GetFreeItem().InitReward(type, content);
    }

    public void CloseBtn()
    {
        // Closes the same upgrade info window that QueueTimeFinish closes.
        WorldUIMain.Instance.CloseUIWindow(UIWindow.EWnd.EUpgradeInfoUI);
    }
}
