/*
 * Runs the aircraft factory window as a set of tabs chosen by TagIn: 0 planes, 1 chips, 2 material
 * packs, 3 building upgrade, 5 chip shop. A tab click goes through HideAll, which swaps the
 * GameObjs panels and bottom bars, then a Show method fills a pooled grid from Game.AirPlaneMgr
 * and the ExlDataMgr tables. OnClick handlers re-filter the open tab by type, keep the filter in
 * static fields and set clickTag, which Freshcount replays when game events change the data.
 * isQueueTime and planeInfo.opt together decide whether the timer bar, the plane claim panel or
 * the normal bottom bar shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 飞机工厂UI
/// </summary>
public class AirPlaneUI : MonoBehaviour
{
    public UILabel AirMaterialName;
    public UILabel pathways;
    public UIButton ComBineBnt;
    public UILabel ComBineLab;

    public GameObject GetPlaneObj;
    public UILabel GetPlaneLab;

    /// <summary>
    /// Points at the latest instance, assigned in Awake, so other code can reach the open window
    /// through AirPlaneUI.CB.
    /// </summary>
    public static AirPlaneUI CB;
    
    /// <summary>
    /// Building data handed to Init; UpgradeByAir passes it to the upgrade panel, so Init must run
    /// before the upgrade tab is opened.
    /// </summary>
    [HideInInspector]
    public net_pb.S2CBuildingInfo info;
    /// <summary>
    /// True while a forging queue entry exists. CheakQueueTime sets it and QueueFinish clears it;
    /// HideAll, InitGetPlane and QueueFinish read it to choose between the timer bar and the tab's
    /// normal bottom bar.
    /// </summary>
    [HideInInspector]
    public bool isQueueTime;
    private GameObject itemObj;
    private GameObject buildinfoPrefab;
    /// <summary>
    /// 建造或升级 
    /// </summary>
    private GameObject cityprefab;
    private GameObject AirMaterialObi;
    private GameObject AirChipObj;
    /// <summary>
    /// Tab buttons in the order planes, chips, materials, upgrade, shop; each tab handler passes 0
    /// to ChangeRadioButton for its own button and 1 for the other four.
    /// </summary>
    public GameObject[] Buttons;
    /// <summary>
    /// Content panels indexed like TagIn, 0 to 5; after HideAll only GameObjs[index] is left active
    /// among them.
    /// </summary>
    public GameObject[] GameObjs;
    public UIScrollView[] SVPanel;
    public GameObject[] Arrrows;
    public GameObject[] GameGrids;

    /// <summary>
    /// Per-tab bottom bars: entries 0 to 2 follow TagIn directly and entry 3 belongs to the shop
    /// tab. HideAll walks UILabObjs with the same index, so it needs at least as many entries.
    /// </summary>
    public GameObject[] BottomObjs;
    public GameObject TimeBottomObj;
    public GameObject[] UILabObjs;
    /// <summary>
    /// Tab currently shown: 0 planes, 1 chips, 2 materials, 3 upgrade, 5 shop. Only HideAll writes
    /// it; the bottom-bar logic maps tabs 0 to 2 onto BottomObjs by the same index and tab 5 onto
    /// BottomObjs[3].
    /// </summary>
    private int TagIn;
    public GameObject CommTitle;

    /// <summary>
    /// GuangLiangObjs, IconSpr and biaoqianxzSpr are parallel arrays indexed by filter button;
    /// LucencyActive reads both sprite arrays at every GuangLiangObjs index, so neither may be
    /// shorter.
    /// </summary>
    public GameObject[] GuangLiangObjs;
    public UISprite[] IconSpr;
    public UISprite[] biaoqianxzSpr;

    public UISprite BtnSpr1;
    public UISprite BtnSpr2;
    public UISprite BtnSpr3;

    public UILabel BtnLab0;
    public UILabel BtnLab1;
    public UILabel BtnLab2;
    public UILabel BtnLab3;

    public UILabel BottomInfoLa;
    public UILabel BottomCompound;

    //零件右边父物体
    public GameObject AirPortPic;
    public GameObject AirChipPic;
    public GameObject AirMaterialPic;
    public GameObject AirShopPic;

    public UIButton BuyChipBt;
    /// <summary>
    /// Filter chosen on each tab, kept static so it survives switching tabs within the window;
    /// Awake resets all four to 0, which shows every type.
    /// </summary>
    private static int AirBtnState;
    private static int ChipBtnState;
    private static int MaterialBtnState;
    private static int AirShopBtnState;
    /// <summary>
    /// Last material list given to ShowMaterial; the field holds that same list object, not a copy.
    /// </summary>
    public List<net_pb.PBItem> CheckItemIs = new List<net_pb.PBItem>();
    /// <summary>
    /// Item pools: totalReward lives under GameGrids[1], shop under GameGrids[3], airItemTotal
    /// under GameGrids[0] and materialTotal under GameGrids[2]. Entries are deactivated instead of
    /// destroyed and reused by the matching Get method.
    /// </summary>
    private List<AirChipItemList> totalReward = new List<AirChipItemList>();
    private List<AirChipItemList> shop = new List<AirChipItemList>();
    private List<AirItemList> airItemTotal = new List<AirItemList>();
    private List<AirMaterialList> materialTotal = new List<AirMaterialList>();
    /// <summary>
    /// Set true by the OnClick filter handlers and false by the tab handlers; the Show methods call
    /// RepositionLate on their scroll view only when it is true.
    /// </summary>
    private bool RePosition = false;
    /// <summary>
    /// Spacing for the two-column plane grid in ShowPort: heights is the horizontal step and widths
    /// the vertical one.
    /// </summary>
    float heights = 240;
    float widths = 150;

    /// <summary>
    /// Spacing for the four-column chip, material and shop grids: chipheights steps along x and
    /// chipwidths along y.
    /// </summary>
    float chipheights = 115;
    float chipwidths = 120;
    int maxLevel = 5;//飞机制造中心最大等级
    /// <summary>
    /// Chip item id whose queue highlight SetChipEffect suppresses; Awake sets it to 0.
    /// </summary>
    public int cancelChipItem = 0;
    public int AirCombleId = 0;
    int stateAirChip = 0;
    /// <summary>
    /// UIRadioButton of Buttons[0], fetched on the first ClickAirChip call and reused afterwards.
    /// </summary>
    UIRadioButton btn;
    int stateAirMaterial = 0;
    int MaterialID = 0;
    /// <summary>
    /// Selected material row, written by ShowMaterial(ExlRow, PBItem) together with airmatid and
    /// airmatnum and passed on by CombineClick.
    /// </summary>
    ExlRow MaterialRow;

    /// <summary>
    /// 科研院校合成机种
    /// </summary>
    int airmatid = 0;
    /// <summary>
    /// 科研院校合成机种的数量
    /// </summary>
    int airmatnum = 0;
    /// <summary>
    /// 材料等级
    /// </summary>
    int materiLevel;

    int stateAirShop = 0;
    /// <summary>
    /// Becomes 1 on the first upgrade tab visit so ClickUpgrade adds the BuildingUpItemList panel
    /// only once.
    /// </summary>
    int stateup = 0;

    /// <summary>
    /// Publishes the instance, preloads the prefabs the pools and the upgrade tab instantiate,
    /// marks the planes tab as selected and resets the static filters.
    /// </summary>
    private void Awake()
    {
        CB = this;
        cancelChipItem = 0;
        buildinfoPrefab = GameAssetCache.LoadPrefab("Prefabs/InformationUI/BuildingInfoUI") as GameObject;
        cityprefab = GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList") as GameObject;

        itemObj = GameAssetCache.LoadPrefab("Prefabs/Factory/AirItemList") as GameObject;
        AirMaterialObi = GameAssetCache.LoadPrefab("Prefabs/Factory/AirMaterialList") as GameObject;
        AirChipObj = GameAssetCache.LoadPrefab("Prefabs/Factory/AirChipItemList") as GameObject;
        // The planes button gets 0 and the rest 1, the same pattern ClickAirPort uses for the tab
        // Init opens.
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[4], 120);

        // Cleared so a new window does not preselect a material remembered from an earlier one in
        // ShowMaterial.
        AirMaterialList.MateraiID = 0;
        AirBtnState =0;
        ChipBtnState = 0;
        MaterialBtnState = 0;
        AirShopBtnState = 0;
        
    }

    /// <summary>
    /// CheakQueueTime goes first because it sets isQueueTime, which InitGetPlane reads when
    /// deciding whether to bring back the bottom bar.
    /// </summary>
    private void Start()
    {
        CheakQueueTime();
        InitGetPlane();
        SetGetPlane();
        SetChipEffect();
    }

    /// <summary>
    /// Clears the material name and source labels; ShowMaterial calls it when no list row had a
    /// Material table entry.
    /// </summary>
    private void SetEmpty()
    {
        if (AirMaterialName != null)
        {
            AirMaterialName.text = string.Empty;
        }
        if (pathways != null)
        {
            pathways.text = string.Empty;
        }
    }

    /// <summary>
    /// A nonzero planeInfo.opt shows the claim panel that ClickGetPlane acts on; unlike
    /// InitGetPlane, the current tab is not checked here.
    /// </summary>
    private void SetGetPlane()
    {
        if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt != 0)
        {           
            GetPlaneObj.SetActive(true);
        }
        else
        {
            GetPlaneObj.SetActive(false);
        }
        SetGetPlaneLabel();
    }

    /// <summary>
    /// Only opt values 1 and 3 set a text; opt 2 and any other value leave the label showing its
    /// previous text.
    /// </summary>
    private void SetGetPlaneLabel()
    {
        if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 1)
        {
            GetPlaneLab.text = ExlDataMgr.GetText(3267);
        }
        else if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 2)
        {

        }
        else if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 3)
        {
            GetPlaneLab.text = ExlDataMgr.GetText(3281);
        }
    }

    /// <summary>
    /// Each subscription here is removed one for one in OnDisable, so an inactive window stops
    /// reacting to item, queue and plane events.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.AirItemAdd += AirItemAdd;
        Singleton<Game>.Instance.AirOnACChanged += AirOnACChanged;
        Singleton<Game>.Instance.AirItemDelete += AirItemDelete;

        Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
        Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += QueueFinish;

        Singleton<Game>.Instance.GetPlane += InitGetPlane;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.AirItemAdd -= AirItemAdd;
        Singleton<Game>.Instance.AirOnACChanged -= AirOnACChanged;
        Singleton<Game>.Instance.AirItemDelete -= AirItemDelete;

        Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish -= QueueFinish;

        Singleton<Game>.Instance.GetPlane -= InitGetPlane;
    }

    /// <summary>
    /// Only the first scroll view whose GameObject is inactive decides the arrows, which show when
    /// it can scroll vertically; if every panel is active the arrows stay as they are.
    /// </summary>
    public void Setarrows()
    {
        for (int i = 0; i < SVPanel.Length; i++)
        {
            if (SVPanel[i].gameObject.activeSelf)
                continue;
            if (SVPanel[i].canMoveVertically == false)
            {
                Arrrows[0].SetActive(false);
                Arrrows[1].SetActive(false);
            }
            else
            {
                Arrrows[0].SetActive(true);
                Arrrows[1].SetActive(true);
            }
            break;
        }
    }

    /// <summary>
    /// 获取飞机显示
    /// </summary>
    private void InitGetPlane()
    {
        // With a plane to claim on tabs 0, 1 or 5, the claim panel replaces the timer bar.
        // Otherwise the tab's own bottom bar returns, but only while no forging queue runs; tabs 2
        // to 4 get no bar here. Example: TagIn 5, opt 0 and no queue turn on BottomObjs[3].
        if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt != 0 && (TagIn <= 1 || TagIn == 5))
        {
            GetPlaneObj.SetActive(true);
            TimeBottomObj.SetActive(false);
        }
        else
        {
            GetPlaneObj.SetActive(false);
            if (TagIn < 2 && !isQueueTime)
            {             
                BottomObjs[TagIn].SetActive(true);
            } else if (TagIn == 5 && !isQueueTime)
            {
                BottomObjs[3].SetActive(true);
            }
        }
        SetGetPlaneLabel();
    }

    /// <summary>
    /// Resets the highlight to button 0, then either rebuilds the plane list with its saved filter
    /// or, when a filter button was last pressed, replays that click through Freshcount, which
    /// redraws the tab in TagIn and highlights the button again.
    /// </summary>
    private void AirItemDelete(int EquipId)
    {
        LucencyActive(0);
        if (clickTag == 0)
        {
            AirPortInit();
        }
        else
        {
            Freshcount();
        }
    }

    /// <summary>
    /// Same refresh as AirItemDelete, except the plane list is always rebuilt first, even when
    /// Freshcount then redraws another tab.
    /// </summary>
    private void AirItemAdd(net_pb.PBItem Equip)
    {

        LucencyActive(0);
        AirPortInit();
        if (clickTag == 0)
        {
            AirPortInit();
        }
        else
        {
            Freshcount();
        }
    }

    /// <summary>
    /// Carrier changes alter which planes ShowPort adds as already assigned, so the list is rebuilt
    /// the same way as in AirItemAdd.
    /// </summary>
    private void AirOnACChanged(net_pb.PBPlaneInfo info)
    {
        LucencyActive(0);
        AirPortInit();
        if (clickTag == 0)
        {
            AirPortInit();
        }
        else
        {
            Freshcount();
        }
    }

    /// <summary>
    /// Runs on each queue time change: rebuilds the timer bar, moves the chip and plane highlights
    /// to the current queue entry and signals the guide.
    /// </summary>
    void QueueTimeUpdate(net_pb.PBQueueTimeInfo qInfo)
    {
        CheakQueueTime();
        SetChipEffect();
        SetEffect();
        Game.C2CGuide();
    }
    
    /// <summary>
    /// Makes the timer bar visible on tabs 0, 1 and 5, empties it and adds one QueueTimeBottomUI
    /// child per forging entry; other queue types are skipped. Here isQueueTime is only ever set to
    /// true; QueueFinish is what clears it.
    /// </summary>
    private void CheakQueueTime()
    {
        if (TagIn < 2 || TagIn == 5)
        {
            TimeBottomObj.SetActive(true);   

        }
        NGUITools.ClearChildren(TimeBottomObj.transform, false);
        foreach (net_pb.PBQueueTimeInfo qInfo in Game.QueTimeMgr.QueueTimeList)
        {
            if (qInfo.type == (int)QueueTimeType.QUEUE_FORGING)
            {
                isQueueTime = true;
                // Hides the tab's normal bottom bar while the timer shows; tabs 0 to 2 index
                // BottomObjs directly and the shop maps to BottomObjs[3].
                if (TagIn < 3)
                {                  
                    BottomObjs[TagIn].SetActive(false);                   
                }
                else if (TagIn == 5)
                {
                    BottomObjs[3].SetActive(false);
                }
                GameObject foodPrefab = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeBottomUI") as GameObject;
                GameObject infoGo = NGUITools.AddChild(TimeBottomObj, foodPrefab);
                QueueTimeBuildList queTBuild = infoGo.GetComponent<QueueTimeBuildList>();
                queTBuild.QueueTimeInfo(qInfo);
            }
        }
    }

    /// <summary>
    /// Brings back the bottom bar when forging ends. With a plane to claim only tab 2 gets its bar,
    /// since tabs 0, 1 and 5 show the claim panel; with none, tabs 0 to 2 and the shop do. Example:
    /// TagIn 1 with opt 2 matches no branch and the bar stays hidden. Highlights refresh for any
    /// queue type.
    /// </summary>
    private void QueueFinish(QueueTimeType type)
    {
        if (type == QueueTimeType.QUEUE_FORGING)
        {
            if (TagIn > 1 && TagIn < 3 && Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt != 0)
            {
                BottomObjs[TagIn].SetActive(true);
            }
            else if (TagIn < 3 && Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 0)
            {
                BottomObjs[TagIn].SetActive(true);
            } else if (TagIn == 5 && Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 0)
            {
                BottomObjs[3].SetActive(true);
            }
            isQueueTime = false;
        }
        SetChipEffect();
        SetEffect();
    }

    /// <summary>
    /// Returns the first inactive chip entry after activating it, so callers clear the pool with
    /// SetAllFalse first; only when none is free is a new one created under GameGrids[1] and added.
    /// Destroyed entries read as null and are skipped, not removed.
    /// </summary>
    AirChipItemList GetFreeRewardObj()
    {
        foreach (AirChipItemList rewardObj in totalReward)
        {
            if (rewardObj != null)
            {
                if (rewardObj.gameObject.activeSelf == false)
                {
                    rewardObj.gameObject.SetActive(true);
                    return rewardObj;
                }
            }
        }
        if (AirChipObj == null)
            AirChipObj = GameAssetCache.LoadPrefab("Prefabs/Factory/AirChipItemList") as GameObject;
        GameObject infoGo = NGUITools.AddChild(GameGrids[1], AirChipObj);
        AirChipItemList rewardObject = infoGo.GetComponent<AirChipItemList>();
        totalReward.Add(rewardObject);
        return rewardObject;
    }

    /// <summary>
    /// The queue highlight is switched off along with each entry so a reused entry carries no stale
    /// effect; SetChipEffect applies it again after a rebuild.
    /// </summary>
    void SetAllFalse()
    {
        foreach (AirChipItemList rewardObj in totalReward)
        {
            if (rewardObj != null)
            {
                if (rewardObj.gameObject.activeSelf == true)
                {
                    if (rewardObj.SpecialEffect.activeSelf)
                    {
                        rewardObj.SpecialEffect.SetActive(false);
                    }
                    rewardObj.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Shop counterpart of GetFreeRewardObj, creating entries under GameGrids[3]; ShowShop clears
    /// it with SetShopAllFalse first.
    /// </summary>
    AirChipItemList GetShoplist()
    {
        foreach (AirChipItemList shopObj in shop)
        {
            if (shopObj != null)
            {
                if (shopObj.gameObject.activeSelf == false)
                {
                    shopObj.gameObject.SetActive(true);
                    return shopObj;
                }
            }
        }
        if (AirChipObj == null)
            AirChipObj = GameAssetCache.LoadPrefab("Prefabs/Factory/AirChipItemList") as GameObject;
        GameObject shopGo = NGUITools.AddChild(GameGrids[3], AirChipObj);
        AirChipItemList shopjObject = shopGo.GetComponent<AirChipItemList>();
        shop.Add(shopjObject);
        return shopjObject;
    }
    void SetShopAllFalse()
    {
        foreach (AirChipItemList rewardShopObj in shop)
        {
            if (rewardShopObj != null)
            {
                if (rewardShopObj.gameObject.activeSelf == true)
                {
                    if (rewardShopObj.SpecialEffect.activeSelf)
                    {
                        rewardShopObj.SpecialEffect.SetActive(false);
                    }
                    rewardShopObj.gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Plane pool under GameGrids[0]; its clearing pass leaves each entry's Effect alone, and
    /// SetEffect sets it on every shown entry at the end of ShowPort.
    /// </summary>
    AirItemList GetAirItemList()
    {
        foreach (AirItemList rewardObj in airItemTotal)
        {
            if (rewardObj != null)
            {
                if (rewardObj.gameObject.activeSelf == false)
                {
                    rewardObj.gameObject.SetActive(true);
                    return rewardObj;
                }
            }
        }
        if (itemObj == null)
            itemObj = GameAssetCache.LoadPrefab("Prefabs/Factory/AirItemList") as GameObject;
        GameObject infoGo = NGUITools.AddChild(GameGrids[0], itemObj);
        AirItemList rewardObject = infoGo.GetComponent<AirItemList>();
        airItemTotal.Add(rewardObject);
        return rewardObject;
    }
    void SetAirItemAllFalse()
    {
        foreach (AirItemList rewardObj in airItemTotal)
        {
            if (rewardObj != null)
            {
                if (rewardObj.gameObject.activeSelf == true)
                {
                    rewardObj.gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Material pool under GameGrids[2], reused the same way as the others.
    /// </summary>
    AirMaterialList GetMaterialList()
    {
        foreach (AirMaterialList rewardObj in materialTotal)
        {
            if (rewardObj != null)
            {
                if (rewardObj.gameObject.activeSelf == false)
                {
                    rewardObj.gameObject.SetActive(true);
                    return rewardObj;
                }
            }
        }
        if (AirMaterialObi == null)
            AirMaterialObi = GameAssetCache.LoadPrefab("Prefabs/Factory/AirMaterialList") as GameObject;
        GameObject infoGo = NGUITools.AddChild(GameGrids[2], AirMaterialObi);
        AirMaterialList rewardObject = infoGo.GetComponent<AirMaterialList>();
        materialTotal.Add(rewardObject);
        return rewardObject;
    }
    void SetAirMaterialAllFalse()
    {
        foreach (AirMaterialList rewardObj in materialTotal)
        {
            if (rewardObj != null)
            {
                if (rewardObj.gameObject.activeSelf == true)
                {
                    rewardObj.gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Item ids from 20110 up to but not including 29000 count as chips: the first chip stack in
    /// AirChipList whose num is 0 is removed and the chip view refreshed. Any other id refreshes
    /// chips and materials together.
    /// </summary>
    private void ItemS2CUpdate(int itemId)
    {
        int id = 20110;
        bool isShow = false;
        if (itemId >= id && itemId < 29000)
        {
            isShow = true;
        }
        else
        {
            isShow = false;
        }
        if (isShow)
        {
            foreach (var item in Game.AirPlaneMgr.AirChipList)
            {
                // The loop breaks right after Remove because continuing a foreach over a modified
                // List throws InvalidOperationException.
                if (itemId == item.item_id && item.num == 0)
                {
                    Game.AirPlaneMgr.AirChipList.Remove(item);
                    break;
                }
            }
            LucencyActive(0);
            // With no filter pressed the chip list is rebuilt directly; otherwise Freshcount
            // replays the last filter click on whichever tab is open.
            if (clickTag == 0)
            {
                AirChipInit();
            }
            else
            {
                Freshcount();
            }

        }
        else
        {
            if (clickTag == 0)
            {
                AirChipInit();
                AirMaterialInit();
            }
            else
            {
                Freshcount();
            }
        
        }
    }

    /// <summary>
    /// Replays the OnClick handler for the last pressed filter button, which sets RePosition to
    /// true and redraws the tab in TagIn with that filter.
    /// </summary>
    void Freshcount()
    {
        switch (clickTag)
        {
            case 0:
                OnClick1("0");
                break;
            case 1:
                OnClick2("1");
                break;
            case 2:
                OnClick3("2");
                break;
            case 3:
                OnClick4("3");
                break;
        }
    }
    #region----建造
    /// <summary>
    /// Keeps the building info for UpgradeByAir, adds a new CommonUITitle child on every call and
    /// opens the planes tab.
    /// </summary>
    public void Init(net_pb.S2CBuildingInfo info)
    {
        this.info = info;
        GameObject comTitleObj = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle") as GameObject;
        CommonUITitle uIt = NGUITools.AddChild(gameObject, comTitleObj).GetComponent<CommonUITitle>();
        uIt.Init(info);
        uIt.InitStrategyId(false, 0);


        HideAll();
        AirPortPic.SetActive(true);
        AirPortInit();
    }

    #endregion

    /// <summary>
    /// Gotos the air chip.
    /// </summary>
    public void OpenChipPanel()
    {
        // Switches to the chip tab and marks its radio button for callers outside the tab bar.
        ClickAirChip();
        Buttons[1].GetComponent<UIRadioButton>().Set(true);      
    }
    /// <summary>
    /// 按钮1
       /// 机场
    /// </summary>
    #region----机场
    private void ClickAirPort()
    {
        // Opens the planes tab with the filter saved in AirBtnState; RePosition false means this
        // rebuild does not call RepositionLate.
        RePosition = false;
        HideAll();
        AirPortPic.SetActive(true);
        LucencyActive(AirBtnState);
        AirPortInit();
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[4], 120);
    }

    private void AirPortInit()
    {
        // ShowAirByType takes the tab and the type filter; ShowPort then adds the planes already
        // assigned to carriers.
        List<net_pb.PBItem> AIrItemList = Game.AirPlaneMgr.ShowAirByType(TagIn, AirBtnState);
        ShowPort(AIrItemList, AirBtnState);
    }
	int clickTag=0;
    /// <summary>
    /// Merges the given items with carrier planes, sorts them with AirPlaneMgr.SortTemp and lays
    /// them out two per row. Carrier planes get item_id -1 and num 1, and that -1 is what selects
    /// true for the last argument of AirItemList.Init.
    /// </summary>
    private void ShowPort(List<net_pb.PBItem> ItemList, int index = 0)
    {
        SetAirItemAllFalse();
        int k = 0;
        List<net_pb.PBItem> tempList = new List<net_pb.PBItem>();
        tempList.AddRange(ItemList);
        //已经配置的飞机
        foreach (net_pb.S2CAirCraftCarrier carrierInfo in Game.CVMgr.CVInfoList)
        {
            if (carrierInfo.battlePlane != null)
            {
                foreach (net_pb.PBIntPlaneInfo info1 in carrierInfo.battlePlane)
                {
                    if (info1.info != null && info1.info.plane_id>0)
                    {
                        ExlRow row = ExlDataMgr.AirPlane.GetRowById(info1.info.plane_id);
                        if (null == row)
                            continue; 
                      
                        // index 0 means no type filter; otherwise the AirPlane row's PlaneType
                        // must equal the filter.
                        if (index == 0 || (int)row.GetRowField(ExlField_AirPlane.PlaneType) == index)
                        {
                            net_pb.PBItem a = new net_pb.PBItem();
                            a.item_id = -1;
                            a.num = 1;
                            a.plane = info1.info;
                            tempList.Add(a);
                        }
                    }
                }
            }
        }
        tempList.Sort(AirPlaneMgr.SortTemp);
        foreach (net_pb.PBItem airPlant in tempList)
        {
            // Entries with no AirPlane row are skipped without using a grid slot, since k only
            // advances for shown items.
            ExlRow airRow = ExlDataMgr.AirPlane.GetRowById(airPlant.plane.plane_id);
            if (airRow == null)
                continue;
            AirItemList showObj = GetAirItemList();
            if (airPlant.item_id == -1)
            {
                showObj.Init(airPlant, airPlant.plane,airRow, true);
            }
            else
            {
                showObj.Init(airPlant, airPlant.plane,  airRow, false);
            }
            
            // Two columns: k = 3 gives x = 1 * 240 - 120 = 120 and y = 1 * (-150 - 30) - 150 =
            // -330.
            showObj.transform.localPosition = new Vector3((k % 2) * heights - 120, (k / 2) * (-widths - 30) + -widths, 0);
			
			// Zero-padded to three digits, so k = 7 becomes Index007 and names sort in display
			// order.
			showObj.name = "Index" + string.Format("{0:d3}",k);
			    
			// Each entry forwards drags to the planes scroll view in GameObjs[0].
			UIDragScrollView dragscrollview = showObj.GetComponent<UIDragScrollView>();
			dragscrollview.scrollView = GameObjs[0].GetComponent<UIScrollView>();
			k++;
        }

        UIScrollView sv = GameObjs[0].GetComponent<UIScrollView>();
        SetEffect();
        if (sv != null && RePosition)
        {
            sv.RepositionLate();
        }
    }

    /// <summary>
    /// Turns on the Effect of each visible plane entry whose ProduceId equals the id from
    /// QueueTimeUI.AirIdOfQueueTimeUpPlane and turns it off on the rest.
    /// </summary>
    private void SetEffect()
    {
        int queueTimeId = QueueTimeUI.AirIdOfQueueTimeUpPlane();
        foreach (AirItemList aObj in airItemTotal)
        {
            if (aObj != null)
            {
                if (aObj.gameObject.activeSelf)
                {
                    if (queueTimeId == aObj.ProduceId)
                    {
                        aObj.Effect.SetActive(true);
                    }
                    else
                    {
                        aObj.Effect.SetActive(false); 
                    }
                }
            }
        }
    }


    /// <summary>
    /// 去零件
    /// </summary>
    public void GoToAirChip()
    {
           
        // Like OpenChipPanel, but also clears the other four radio buttons one by one.
        ClickAirChip();
        Buttons[0].GetComponent<UIRadioButton>().Set(false);
        Buttons[1].GetComponent<UIRadioButton>().Set(true);
        Buttons[2].GetComponent<UIRadioButton>().Set(false);
        Buttons[3].GetComponent<UIRadioButton>().Set(false);
        Buttons[4].GetComponent<UIRadioButton>().Set(false);
    }
    #endregion
    /// <summary>
    /// 按钮2
       /// 零件
    /// </summary>
    #region----零件
    public void ClickAirChip()
    {
        // Opens the chip tab: the planes radio button is switched off, the list is rebuilt with
        // the saved ChipBtnState filter, and Invoke fires the guide signal 0.1 s after the switch.
        if (!btn)
        {
            btn = Buttons[0].GetComponent<UIRadioButton>();
        }
        if (btn != null)
        {
            btn.Set(false);
        }
        RePosition = false;
        HideAll(1);
        AirChipPic.SetActive(true);
        LucencyActive(ChipBtnState);
        if (stateAirChip == 0)
        {
            AirChipInit();
        }
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[1], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[4], 120);
        Invoke("SendToGuide",0.1f); 
        WorldUIMain.Instance.HideForChip();
    }

    //发送引导信号
    void SendToGuide()
    {
        Game.C2CGuide();
    }

    private void AirChipInit()
    {
        // Passes the full chip list; ShowChip applies the saved type filter itself.
        ShowChip(Game.AirPlaneMgr.AirChipList, ChipBtnState);       
    }

    /// <summary>
    /// Walks the AirPlaneMake table in row order and, for each row whose ChipType passes the filter
    /// (0 passes all), takes the stack with the same id from ItemList; stacks with a positive num
    /// are listed, sorted with SortChipTemp and laid out four per row.
    /// </summary>
    private void ShowChip(List<net_pb.PBItem> ItemList, int tag = 0)
    {

        SetAllFalse();
        int k = 0;
        
        List<net_pb.PBItem> TempList = new List<net_pb.PBItem>();
        for (int i = 0; i < ExlDataMgr.AirPlaneMake.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.AirPlaneMake.GetRowByIndex(i);
            if (row == null)
                continue;
            int ctype = (int)row.GetRowField(ExlField_AirPlaneMake.ChipType);
            int id = (int)row.GetRowField(ExlField_AirPlaneMake.ChipID);
            net_pb.PBItem pbitem1 = new net_pb.PBItem();
            pbitem1.item_id = id;
            if (tag == 0 || tag == (int)row.GetRowField(ExlField_AirPlaneMake.ChipType))
            {
                foreach (net_pb.PBItem pbitem2 in ItemList)
                {
                    if (pbitem2.item_id == id)
                    {
                        // The listed item is the stack from ItemList itself, carrying its num.
                        pbitem1 = pbitem2;
                        break;
                    }
                }
                if (pbitem1.num > 0)
                {
                    TempList.Add(pbitem1);
                }
                
            }
        }
        TempList.Sort(Game.AirPlaneMgr.SortChipTemp);
        foreach (net_pb.PBItem itemObj in TempList)
        {
            AirChipItemList object1 = GetFreeRewardObj();
            // Four columns: k = 5 lands at x = 1 * 115 = 115 and y = 1 * -120 = -120.
            object1.gameObject.transform.localPosition = new Vector3((k % 4) * chipheights, (k / 4) * -chipwidths, 0);
            ExlRow row = ExlDataMgr.AirPlaneMake.GetRowById(itemObj.item_id);
            object1.Init(itemObj, row, itemObj.item_id);
            k++;
        }
        UIScrollView sv = GameObjs[1].GetComponent<UIScrollView>();
        if (sv != null && RePosition)
        {
            sv.RepositionLate();
        }
        // Highlights come last because SetAllFalse switched them off on every pooled entry.
        SetChipEffect();

    }
    #endregion
    /// <summary>
    /// 按钮3
       /// 材料包
    /// </summary>
    #region----材料包
    private void ClickAirMaterial()
    {
        // Opens the material tab with the saved MaterialBtnState filter and rebuilds the list
        // through AirMaterialInit.
        RePosition = false;
        HideAll(2);
        AirMaterialPic.SetActive(true);
        LucencyActive(MaterialBtnState);
        if (stateAirMaterial == 0)
        {
            AirMaterialInit();
        }
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[2], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[4], 120);
    }

    private void AirMaterialInit()
    {
          
        // Tab 2 with the saved filter, lowest rank first; an empty result disables the combine
        // button and greys its label.
        List<net_pb.PBItem> AirMateriaList = Game.AirPlaneMgr.ShowAirByType(2, MaterialBtnState);
        //排序
        AirMateriaList.Sort(SortAirMaterialList);
        if (AirMateriaList.Count <= 0)
        {
            ComBineBnt.isEnabled = false;
            ComBineLab.color = Color.gray;
        }
        else
        {
            ComBineBnt.isEnabled = true;
            ComBineLab.color = new Color(1f, 1f, 1f);
        }
        ShowMaterial(AirMateriaList);
    }

    /// <summary>
    /// Ascending by ExlField_Item rank; equal ranks compare as 0, and List.Sort does not keep their
    /// original order.
    /// </summary>
    public int SortAirMaterialList(net_pb.PBItem x, net_pb.PBItem y)
    {
        int rankx = ExlField_Item.GetRankById(x.item_id);
        int ranky = ExlField_Item.GetRankById(y.item_id);
        if (rankx > ranky)
        {
            return 1;
        }
        else if (rankx < ranky)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Rebuilds the material grid and picks one entry: the first fills the detail labels, a later
    /// entry whose id equals AirMaterialList.MateraiID is selected instead, and with no match the
    /// first is selected. A null list leaves the pool hidden and the labels unchanged; a list with
    /// no valid rows clears them through SetEmpty.
    /// </summary>
    private void ShowMaterial(List<net_pb.PBItem> ItemList)
    {
        SetAirMaterialAllFalse();
        CheckItemIs = ItemList;
        int k = 0;
        bool isClick = false;
        AirMaterialList firtObject = null;
        if (ItemList == null)
            return;

        foreach (net_pb.PBItem itemObj in ItemList)
        {
            ExlRow row = ExlDataMgr.Material.GetRowById(itemObj.item_id);
            if (row == null)
                continue;            
            AirMaterialList object1 = GetMaterialList();
            object1.Init(itemObj, row);           
            if (k == 0)
            {
                firtObject = object1;
                ShowMaterial(row, itemObj);
            }
            else
            {
                // The first entry is never compared with MateraiID; when it is the remembered one,
                // the fallback after the loop still selects it.
                if (itemObj.item_id == AirMaterialList.MateraiID)
                {
                    object1.RadioButton.Set(true);
                    object1.RadionBtn();
                    isClick = true;
                }
                else
                {
                    object1.RadioButton.Set(false);
                }
            }
            // Same four-column layout as the chip grid.
            object1.transform.localPosition = new Vector3((k % 4) * chipheights, (k / 4) * -chipwidths, 0);			
			object1.name = "Index" + string.Format("{0:d3}",k);
			UIDragScrollView dragscrollview = object1.GetComponent<UIDragScrollView>();
			dragscrollview.scrollView = GameObjs[2].GetComponent<UIScrollView>();
			k++; 
        }
        if (k == 0)
        {
            SetEmpty();
        }
        UIScrollView sv = GameObjs[2].GetComponent<UIScrollView>();
        if (sv != null && RePosition)
        {
            sv.RepositionLate();

        }
        if (!isClick && firtObject != null)
        {
            firtObject.RadioButton.Set(true);
            firtObject.RadionBtn();
        }
            
    }
    /// <summary>
    /// Opens the AirMaterialInfo window with this instance and the selection stored by
    /// ShowMaterial; nothing more happens if the window could not be opened.
    /// </summary>
    public void CombineClick()
    {
        GameObject g = WorldUIMain.Instance.OpenUIWindow("Prefabs/Factory/AirMaterialInfo");
        if (g == null)
            return;
        AirMaterialInfo aInfo = g.GetComponent<AirMaterialInfo>();      
        aInfo.Init(this, MaterialRow, airmatid, airmatnum);
    }
    /// <summary>
    /// Stores the selected material for CombineClick and fills the name and source labels from the
    /// row's translated text fields.
    /// </summary>
    public void ShowMaterial(ExlRow AirMat_Row, net_pb.PBItem airitem)
    {     
        MaterialRow = AirMat_Row;
        airmatid = airitem.item_id;
        airmatnum = airitem.num;
        // Reads MaterialLevel from MaterialRow, so MaterialRow must already be assigned, as the
        // line above does.
        SetComBineBtnState(airmatnum);
        MaterialID = (int)AirMat_Row.GetRowField(ExlField_Material.ID);
        AirMaterialName.text = ExlDataMgr.GetTranslation(AirMat_Row.GetRowField(ExlField_Material.Name).ToString());
        pathways.text = ExlDataMgr.GetTranslation(AirMat_Row.GetRowField(ExlField_Material.GetWay).ToString());
    }
    //获得路径
    public static String GetPathWays(ExlRow line)
    {
        // Static form of the source text that ShowMaterial shows, giving an empty string for a
        // null row.
        if (line == null)
            return string.Empty;
        return ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Material.GetWay).ToString());
    }
    /// <summary>
    /// 检查物体一种是否包含的数量的物体
    /// </summary>
    /// <param name="nums"></param>
    /// <param name="needNum"></param>
    /// <returns></returns>
    static String GetPathWays2(String nums, int needNum,int type)
    {
        // Splits nums on commas and appends one line, a type-specific text plus needNum, for each
        // part equal to needNum; types outside 1 to 4 add nothing. Example: nums "1,3,3", needNum
        // 3 and type 2 append the 3284 text with 3 twice. A part that is not an integer, such as
        // an empty one after a trailing comma, makes Int32.Parse throw FormatException.
        String name = string.Empty;
           
        foreach (String num in nums.Split(','))
        {
            
            if (Int32.Parse(num) == needNum)
            {
                switch (type)
                {
                    case 1:
                        name += ExlDataMgr.GetText(3283) + needNum + "\n"; ;
                        break;
                    case 2:
                        name += ExlDataMgr.GetText(3284) + needNum + "\n"; ;
                        break;
                    case 3:
                        name += ExlDataMgr.GetText(3285) + needNum + "\n"; ;
                        break;
                    case 4:
                        name += ExlDataMgr.GetText(3286) + needNum + "\n"; ;
                        break;
                        
                }

                 
            }
        }
        return name;
    }
    /// <summary>
    /// Only enables the button for a count of 1 or more; a count of 0 leaves the state
    /// AirMaterialInit set.
    /// </summary>
    private void SetComBineBtnState(int num)
    {
        materiLevel = (int)MaterialRow.GetRowField(ExlField_Material.MaterialLevel);
        if (num >= 1)
        {
            ComBineBnt.isEnabled = true;          
            ComBineLab.color = new Color(1f, 1f, 1f);          
        }
    }
    #endregion  
    /// <summary>
    /// 按钮5
    /// 商店
    /// </summary>
    #region----商店
    private void ClickAirShop()
    {
        // Opens the shop tab, TagIn 5 with radio button 4, using the saved AirShopBtnState filter.
        RePosition = false;
        HideAll(5);       
        AirShopPic.SetActive(true);
        LucencyActive(AirShopBtnState);
        if (stateAirShop == 0)
        {
            AirShopInit();
        }
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[4], 120);
    }

    private void AirShopInit()
    {
        ShowShop(AirShopBtnState);

    }

    /// <summary>
    /// Lists time-limited chips first and permanent ones after, each part sorted by rank, four per
    /// row. The chip pool is hidden here too, not only the shop pool.
    /// </summary>
    private void ShowShop(int tag = 0)
    {
        SetAllFalse();
        int k = 0;

         SetShopAllFalse();
        List<net_pb.PBItem> TempList = GetShopList(false, tag);
        TempList.AddRange(GetShopList(true, tag));
        foreach (net_pb.PBItem itemObj in TempList)
        {
            AirChipItemList shopObj = GetShoplist();
            shopObj.gameObject.transform.localPosition = new Vector3((k % 4) * chipheights, (k / 4) * -chipwidths, 0);
            ExlRow row = ExlDataMgr.AirPlaneMake.GetRowById(itemObj.item_id);
            shopObj.Init(itemObj, row, itemObj.item_id, true);
            k++;
        }

        UIScrollView sv = GameObjs[5].GetComponent<UIScrollView>();
        if (sv != null && RePosition)
        {
            sv.RepositionLate();
        }
    }

    /// <summary>
    /// Keeps AirPlaneMake chips whose item row has IFSell 1 and a SellLimite no higher than the
    /// CVBase building level. A SellTime of "-1" goes only into the permanent list (isForever
    /// true); any other SellTime goes only into the limited list, and only while its end time in
    /// seconds is later than the current time from PayAcvitityList.xDateSeconds.
    /// </summary>
    private List<net_pb.PBItem> GetShopList(bool isForever, int tag = 0)
    {
        List<net_pb.PBItem> TempList = new List<net_pb.PBItem>();
        for (int i = 0; i < ExlDataMgr.AirPlaneMake.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.AirPlaneMake.GetRowByIndex(i);
            if (row == null)
                continue;
            int ctype = (int)row.GetRowField(ExlField_AirPlaneMake.ChipType);
            int id = (int)row.GetRowField(ExlField_AirPlaneMake.ChipID);
            net_pb.PBItem pbitem1 = new net_pb.PBItem();
            pbitem1.item_id = id;//物品id
            if (tag == 0 || tag == (int)row.GetRowField(ExlField_AirPlaneMake.ChipType))
            {

                ExlRow itemRow = ExlDataMgr.Item.GetRowById(pbitem1.item_id);
                bool isSell = false;
                if ((int)itemRow.GetRowField(ExlField_Item.IFSell) == 1)
                {
                    if (itemRow.GetRowField(ExlField_Item.SellTime).ToString() == "-1")
                    {
                        if (isForever)
                        {
                            isSell = true;
                        }
                    }
                    else
                    {
                        double endTime = double.Parse(PayAcvitityList.endDateSeconds(itemRow.GetRowField(ExlField_Item.SellTime).ToString()));
                        double xTime = double.Parse(PayAcvitityList.xDateSeconds());

                        // Example: endTime 1000 and xTime 400 leave 600 > 0, so the item is listed
                        // when isForever is false and dropped when it is true.
                        if (endTime - xTime > 0 && !isForever)
                        {
                            isSell = true;
                        }//时间不到
                    }
                }


                // A SellLimite of 3 needs a CVBase level of 3 or more.
                if (isSell && (int)itemRow.GetRowField(ExlField_Item.SellLimite) <= Game.CityMgr.BuildLevel(BuildingType.CVBase))
                {
                    TempList.Add(pbitem1);
                }
            }
        }
        TempList.Sort(SortShopTemp);
        return TempList;
    }

    /// <summary>
    /// Same rank ordering as SortAirMaterialList.
    /// </summary>
    public int SortShopTemp(net_pb.PBItem x, net_pb.PBItem y)
    {
        int rankx = ExlField_Item.GetRankById(x.item_id);
        int ranky = ExlField_Item.GetRankById(y.item_id);
        if (rankx > ranky)
        {
            return 1;
        }
        else if (rankx < ranky)
        {
            return -1;
        }
        return 0;
    }
    #endregion   
    /// <summary>
    /// 按钮4
       /// 飞机制造
    /// </summary>
    #region----飞机升级

    private void ClickUpgrade()
    {
        // Opens tab 3 and adds the BuildingUpItemList panel on the first visit only, using the
        // info stored by Init.
        HideAll(3);
        if (stateup == 0)
        {
            UpgradeByAir();
        }
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[3], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[4], 120);
        stateup = 1;
        Game.C2CGuide();
        WorldUIMain.Instance.HideForUpAirFactury();
    }

    /// <summary>
    /// Needs info from Init and cityprefab loaded in Awake; each call adds another panel under
    /// GameObjs[3].
    /// </summary>
    private void UpgradeByAir()
    {
        GameObject gridObj = NGUITools.AddChild(GameObjs[3], cityprefab);
        gridObj.GetComponent<BuildingUpItemList>().Init(info, BuildingCreateOrUpgradeState.EUpgrade);
    }

    #endregion
    /// <summary>
    /// Switches the visible tab. The right-hand panels and buy button are hidden, the timer bar
    /// shows during a queue except on tab 3 and is always hidden on tabs 2 and 3, the bottom bars
    /// and labels are reset and then turned on for the new tab, and the title shows only on tabs 0,
    /// 1, 2 and 5.
    /// </summary>
    void HideAll(int index = 0)
    {
        AirPortPic.SetActive(false);
        AirChipPic.SetActive(false);
        AirShopPic.SetActive(false);
        if (BuyChipBt.gameObject.activeSelf)
        {
            BuyChipBt.gameObject.SetActive(false);
        }
        AirMaterialPic.SetActive(false);
        if (index != 3 && isQueueTime)
        {
            TimeBottomObj.SetActive(true);
        }
        if (index == 3 || index == 2)
        {
            TimeBottomObj.SetActive(false);
        }
        // Set before InitGetPlane and ShowBtnIcon, which both branch on TagIn.
        TagIn = index;
        InitGetPlane();
        ShowBtnIcon();
        
        BottomObjs[2].SetActive(false);
        CommTitle.SetActive(false);
        if (index <= 2 || index == 5)
        {
            CommTitle.SetActive(true);
        }
        for (int i = 0; i < BottomObjs.Length; i++)
        {
            // While a queue runs and opt is 0 or below, the bottom bars keep their state instead
            // of being hidden.
            if (!isQueueTime || Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt > 0)
            {
                BottomObjs[i].SetActive(false);
            }

            UILabObjs[i].SetActive(false);
        }

        GameObjs[index].SetActive(true);
        int startIndex = 0;
        int endIndex = 0;

        // Whatever the index, GameObjs 0 to 5 end with only GameObjs[index] active; each case
        // splits that between explicit calls and the range loop. Example: index 3 hides 0 to 2 in
        // the loop and 4 and 5 explicitly.
        switch (index)
        {
            case 0:
                startIndex = 1;
                endIndex = 5;
                GameObjs[5].SetActive(false);

                if (!isQueueTime && Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 0)
                {
                    BottomObjs[0].SetActive(true);
                }
                UILabObjs[0].SetActive(true);

                break;
            case 1:
                startIndex = 2;
                endIndex = 5;
                if (!BuyChipBt.gameObject.activeSelf)
                {
                    BuyChipBt.gameObject.SetActive(true);
                }
                GameObjs[index - 1].SetActive(false);
                GameObjs[5].SetActive(false);
                if (!isQueueTime && Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 0)
                {
                    BottomObjs[1].SetActive(true);
                }
                UILabObjs[1].SetActive(true);

                break;
            case 2:
                startIndex = 0;
	            endIndex = 5;			
                GameObjs[5].SetActive(false);
                BottomObjs[2].SetActive(true);
                UILabObjs[2].SetActive(true);

                break;
            case 3:
                startIndex = 0;
                endIndex = 2;
                GameObjs[index + 1].SetActive(false);
                GameObjs[5].SetActive(false);
               

                break;
            case 4:
                startIndex = 0;
                endIndex = 3;
                GameObjs[5].SetActive(false);
                break;
            case 5:
                startIndex = 0;
                endIndex = 4;
                
                if (!isQueueTime && Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 0)
                {
                    BottomObjs[3].SetActive(true);
                }

                UILabObjs[3].SetActive(true);

                break;

        }
        for (int j = startIndex; j <= endIndex; j++)
        {
            // GameObjs[2] was just turned on for index 2 and the range 0 to 5 covers it, so it is
            // skipped.
            if (j == 2 && index == 2)
                continue;
            GameObjs[j].SetActive(false);
        }
    }

    /// <summary>
    /// Tabs 0, 1 and 5 share one set of filter icons and texts and tab 2 uses another; tabs 3 and 4
    /// leave the buttons as they were.
    /// </summary>
    void ShowBtnIcon()
    {
        switch (TagIn)
        {
            case 0:
                BtnSpr1.spriteName = "TY-zhandouji";
                BtnSpr2.spriteName = "TY-zhishengji";
                BtnSpr3.spriteName = "TY-hongzhaji";
                BtnLab0.text = ExlDataMgr.GetText(2000015);
                BtnLab1.text = ExlDataMgr.GetText(3287);
                BtnLab2.text = ExlDataMgr.GetText(3288);
                BtnLab3.text = ExlDataMgr.GetText(3289);
                BottomInfoLa.text = ExlDataMgr.GetText(2000018);
                BottomCompound.text = ExlDataMgr.GetText(2000017);
                break;
            case 1:
                BtnSpr1.spriteName = "TY-zhandouji";
                BtnSpr2.spriteName = "TY-zhishengji";
                BtnSpr3.spriteName = "TY-hongzhaji";
                BtnLab0.text = ExlDataMgr.GetText(2000015);
                BtnLab1.text = ExlDataMgr.GetText(3287);
                BtnLab2.text = ExlDataMgr.GetText(3288);
                BtnLab3.text = ExlDataMgr.GetText(3289);
                BottomInfoLa.text = ExlDataMgr.GetText(2000018);
                BottomCompound.text = ExlDataMgr.GetText(2000017);
                break;
            case 2:
                BtnSpr1.spriteName = "TY-jinshu";
                BtnSpr2.spriteName = "TY-nengyuan";
                BtnSpr3.spriteName = "TY-teshu";
                BtnLab0.text = ExlDataMgr.GetText(2000015);
                BtnLab1.text = ExlDataMgr.GetText(3290);
                BtnLab2.text = ExlDataMgr.GetText(3291);
                BtnLab3.text = ExlDataMgr.GetText(3292);
                BottomInfoLa.text = ExlDataMgr.GetText(2000018);
                BottomCompound.text = ExlDataMgr.GetText(2000017);
                break;
            case 5:
                BtnSpr1.spriteName = "TY-zhandouji";
                BtnSpr2.spriteName = "TY-zhishengji";
                BtnSpr3.spriteName = "TY-hongzhaji";
                BtnLab0.text = ExlDataMgr.GetText(2000015);
                BtnLab1.text = ExlDataMgr.GetText(3287);
                BtnLab2.text = ExlDataMgr.GetText(3288);
                BtnLab3.text = ExlDataMgr.GetText(3289);
                BottomInfoLa.text = ExlDataMgr.GetText(2000018);
                BottomCompound.text = ExlDataMgr.GetText(2000017);
                break;
        }
    }
    /// <summary>
    /// 移到button上 高亮
    /// </summary>
    /// <param name="index"></param>
    void LucencyActive(int index = 0)
    {       
        // Gives every filter button the unselected sprite and reduced alpha, then gives button
        // index full alpha, the selected sprite and its glow object. An index outside the array
        // leaves all buttons unselected.
        for (int i = 0; i < GuangLiangObjs.Length; i++)
        {
            GuangLiangObjs[i].SetActive(false);
            if (IconSpr[i] != null)
                IconSpr[i].alpha = 0.78431374f;        
           
            if (biaoqianxzSpr[i] != null)
            {
                biaoqianxzSpr[i].spriteName = "TY-biaoqian_shu_weixuanzhong";
            }
            if (i == index)
            {
                if (biaoqianxzSpr[i] != null)
                {
                    biaoqianxzSpr[index].spriteName = "TY-biaoqian_shu_xuanzhong";
                }               
                if (IconSpr[i] != null)
                    IconSpr[i].alpha = 1;  
                  
                GuangLiangObjs[index].SetActive(true);
            }           
        }
    }


    /// <summary>
    /// Always records filter 0 and highlights button 0 whatever tag holds, but passes the parsed
    /// tag to SelectAirTypeItem; RePosition true makes the rebuilt list reposition its scroll view.
    /// </summary>
    public void OnClick1(string tag)
    {
        RePosition = true;
        clickTag = 0;
        LucencyActive(0);

        SelectAirTypeItem(Int32.Parse(tag));

    }

    /// <summary>
    /// tag must be an integer string, or Int32.Parse throws FormatException; the value becomes
    /// clickTag, the highlighted button and the type filter.
    /// </summary>
    public void OnClick2(string tag)
    {
        RePosition = true;
        clickTag = Int32.Parse(tag);
        LucencyActive(Int32.Parse(tag));

        SelectAirTypeItem(Int32.Parse(tag));

    }

    /// <summary>
    /// Same steps as OnClick2.
    /// </summary>
    public void OnClick3(string tag)
    {
        RePosition = true;
        clickTag = Int32.Parse(tag);
        LucencyActive(Int32.Parse(tag));
        SelectAirTypeItem(Int32.Parse(tag));

    }

    /// <summary>
    /// Same steps as OnClick2.
    /// </summary>
    public void OnClick4(string tag)
    {
        RePosition = true;
        clickTag = Int32.Parse(tag);
        LucencyActive(Int32.Parse(tag));

        SelectAirTypeItem(Int32.Parse(tag));

    }
     

    /// <summary>
    /// Fetches the open tab's items for the filter, saves the filter in that tab's static state and
    /// redraws; tabs 3 and 4 fetch but draw nothing. The shop path ignores the fetched list and
    /// builds its own, and the material path neither sorts by rank nor updates the combine button.
    /// </summary>
    private void SelectAirTypeItem(int index)
    {
        List<net_pb.PBItem> itemList = Game.AirPlaneMgr.ShowAirByType(TagIn, index);

        switch (TagIn)
        {
            case 0:
                AirBtnState = index;
                ShowPort(itemList, index);
                break;
            case 1:
                ChipBtnState = index;
                ShowChip(itemList, index);
                break;
            case 2:
                MaterialBtnState = index;
                ShowMaterial(itemList);
                break;
            case 5:
                AirShopBtnState = index;
                ShowShop(index);
                break;
        }
    }

    /// <summary>
    /// Calls ShowEffect on every visible material entry.
    /// </summary>
    public void PlayEffect()
    {
        foreach (AirMaterialList aObj in materialTotal)
        {
            if (aObj != null)
            {
                if (aObj.gameObject.activeSelf)
                {
                    aObj.ShowEffect();
                }
            }
        }
    }

    /// <summary>
    /// 领取放在机场
    /// </summary>
    public void ClickGetPlane()
    {
        // Closes every UI panel right after sending the claim request.
        GameSendMsg.C2SGetPlane();
        WorldUIMain.Instance.CloseAllUIPanel();
    }
    /// <summary>
    /// Turns on the SpecialEffect of each visible chip entry whose ItemId equals the id from
    /// QueueTimeUI.ChipIdOfQueueTimeMakePlane, unless that id equals cancelChipItem; every other
    /// visible entry is turned off.
    /// </summary>
    public void SetChipEffect()
    {
        int queueTimeId = QueueTimeUI.ChipIdOfQueueTimeMakePlane();
        foreach (AirChipItemList cObj in totalReward)
        {
            if (cObj != null)
            {
                if (cObj.gameObject.activeSelf)
                {
                    if (cObj.ItemId == queueTimeId && cancelChipItem != cObj.ItemId)
                    {
                        cObj.SpecialEffect.SetActive(true);
                    }
                    else
                    {
                        cObj.SpecialEffect.SetActive(false);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 是否满权限
    /// </summary>
    /// <param name="itemid"></param>
    /// <returns></returns>
    public bool CheckCanBeMade(net_pb.PBItem itemId)
    {
        // Returns false only when the plane the chip makes (MakePlaneID) is already among the
        // unfiltered planes from ShowAirByType(0, 0); a null or empty list, or a chip with no
        // AirPlaneMake row, gives true. Example: MakePlaneID 12 with a listed plane_id 12 gives
        // false.
        List<net_pb.PBItem> listAir = null;
        listAir = Game.AirPlaneMgr.ShowAirByType(0, 0);
        if (listAir == null || listAir.Count <= 0)
        {
            return true;
        }
        ExlRow line = ExlDataMgr.AirPlaneMake.GetRowById(itemId.item_id);
        if (line != null)
        {
            int planeRow = int.Parse(line.GetRowField(ExlField_AirPlaneMake.MakePlaneID).ToString());
            for (int i = 0; i < listAir.Count; i++)
            {
                if (planeRow == listAir[i].plane.plane_id)
                {
                    return false;
                }

            }
            return true;
        }
        return true;
    }

    /// <summary>
    /// Opens the ItemCommon window and initialises it with 40; when the window cannot be opened
    /// nothing is initialised.
    /// </summary>
    public void BuyItems()
    {

        GameObject uiItemShop = WorldUIMain.Instance.OpenUIWindow("Prefabs/Items/ItemCommon");
        if (uiItemShop == null)
            return;
        ItemCommon itemCommon = uiItemShop.GetComponent<ItemCommon>();
        itemCommon.InitItemCommon(40);
    }
}
