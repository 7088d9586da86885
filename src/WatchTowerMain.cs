/*
 * Runs the watch-tower window, which has two tabs: the list of incoming activity and the building
 * upgrade panel. Init loads the prefabs and adds the title. It builds one row for each pirate
 * attack of kind 1 and one for each watch record, then builds the upgrade panel and sets isInit.
 * After that, InitInifo rebuilds the list from scratch whenever the list tab opens, the city data
 * changes or a row is removed. Game events subscribed in Start and OnEnable keep rows current;
 * OnDestroy and OnDisable unsubscribe them. itemList maps each WatchTowerKey to its row, and rows
 * are found by a linear scan on id and type.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class WatchTowerMain : MonoBehaviour
{
    private const int width1 = 100;
    private const int width2 = 200;

    public UIPanel layerIndex;
    public UIPanel layerUpdate;
    /// <summary>
    /// Looked up only by scanning and comparing key fields; rebuilt together with the grid's
    /// children.
    /// </summary>
    private Dictionary<WatchTowerKey, WatchTowerItemAndObj> itemList = new Dictionary<WatchTowerKey, WatchTowerItemAndObj>();
    public GameObject Grid;
    public UILabel TrackBtnLabel;
    public UILabel EmptyLable;
    private GameObject prefab;

    /// <summary>
    /// OnEnable reaches InitInifo through OnInedexShow, which can happen before Init. This flag
    /// makes that early call do nothing.
    /// </summary>
    private bool isInit = false;

    public GameObject[] RatarBT;

    public UILabel InedexLabel;
    public UILabel UpdateLabel;
    public UILabel Toggle_3Label;
    public GameObject UpdatePanel;

    private S2CBuildingInfo info;
    private BuildingUpItemList buildingUpdateMgr;
    private GameObject buildingUpdatePrefab;
    
    public GameObject InfoParentPanel;
    private GameObject InfoUIPrefab;
    private InformationUI main;

    public GameObject TextLabel;

    private Color SelectColor = new Color(140f / 255f, 166f / 255f, 181f / 255f);
    private Color NoSelectColor = new Color(1f, 1f, 1f);

    /// <summary>
    /// Starting numbers for row names per type; the first attack row is "item10000". Type 2 uses
    /// transport (40000) and type 3 uses sourt (20000). The counters never reset, so names keep
    /// rising across rebuilds.
    /// </summary>
    int attack = 10000;
    int sourt = 20000;
    int help = 30000;
    int transport = 40000;
    int track = 50000;

    /// <summary>
    /// Loaded in Awake so the prefab is ready when Init calls InitUpdatePanel.
    /// </summary>
    void Awake()
    {
        buildingUpdatePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList", false, true, true);
    }

    public void Init(S2CBuildingInfo info)
    {
        this.info = info;
        GameObject titlePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle", false, true, true);
        CommonUITitle mTitle = NGUITools.AddChild(this.gameObject, titlePrefab).GetComponent<CommonUITitle>();
        mTitle.Init(info);

        mTitle.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("WatchtowerUI"));

        prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerItem", false, true, true);

        InfoUIPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/InformationUI/InfoUI", false, true, true);

        // id counts every pirate entry, not only kind 1, so each row keeps its position in the
        // full list. For example, kinds 2 then 1 give a single row keyed 1.
        int id = 0;
        foreach (PirateAnimationData tempdata in Game.PirateMgr.GetPirateAttackList())
        {
            if (tempdata.GetType() == 1)
            {
                InitItem(tempdata, id);
            }
            id++;
        }

       
        foreach (S2CWatchInfo watch in Game.MyMarchListMgr.WatchTowerInfoList)
        {

            // Redundant with InitItem, which also hides the label; it runs once per record.
            if (EmptyLable.gameObject.activeSelf)
                EmptyLable.gameObject.SetActive(false);

            InitItem(watch);
        }



        // id equals 0 only when the pirate list is empty. A pirate list with no kind-1 entries
        // therefore counts as non-empty and leaves the label hidden.
        if (id == 0 && Game.MyMarchListMgr.WatchTowerInfoList.Count <= 0)
        {
            if (!EmptyLable.gameObject.activeSelf)
            {
                EmptyLable.text = ExlDataMgr.GetText(4314);
                EmptyLable.gameObject.SetActive(true);
            }
        }
        else
        {
            if (EmptyLable.gameObject.activeSelf)
            {
                EmptyLable.gameObject.SetActive(false);
            }
        }

        // The upgrade panel is built once here and hidden straight after; OnUpdateShow reveals it.
        InitUpdatePanel();
        isInit = true;

        if (UpdatePanel != null)
        {
            UpdatePanel.SetActive(false);
        }

    }

    private void UpdateName()
    {

    }

    /// <summary>
    /// Raises the list panel's depth to 135, above the update panel's 120. The active tab's label
    /// turns white and the other gets the grey-blue colour, then the list is rebuilt.
    /// </summary>
    public void OnInedexShow()
    {

        layerIndex.depth = 135;
        layerUpdate.depth = 120;
        InedexLabel.color = NoSelectColor;
        UpdateLabel.color = SelectColor;
        UpdatePanel.SetActive(false);

        layerIndex.gameObject.SetActive(true);
        TextLabel.SetActive(true);
        InitInifo();

    }

    /// <summary>
    /// Mirror of OnInedexShow; it also hides the empty label and text so they do not show through
    /// on the update tab.
    /// </summary>
    public void OnUpdateShow()
    {
        layerIndex.depth = 120;
        layerUpdate.depth = 135;
        UpdatePanel.SetActive(true);

        InedexLabel.color = SelectColor;
        UpdateLabel.color = NoSelectColor;

        if (EmptyLable.gameObject.activeSelf)
        {
            EmptyLable.gameObject.SetActive(false);
        }
        layerIndex.gameObject.SetActive(false);
        TextLabel.SetActive(false);
    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable limits city-data updates to while the window
    /// is visible. Each enable lands on the list tab.
    /// </summary>
    void OnEnable()
    {

        Game.Instance.MainCityDataEvt+= BuildUpdate;
        OnInedexShow();
    }

    void InitInifo()
    {
        if (!isInit)
        {
            return;
        }

        // Children and itemList are cleared together, so a rebuild starts from an empty list;
        // WatchTowerKey has no equality override, so duplicates would never be found by the dictionary.
        NGUITools.ClearChildren(Grid.transform, false);
        itemList.Clear();

        // Same counting as in Init: the index advances for every pirate entry, including those
        // skipped.
        int id = 0;
        foreach (PirateAnimationData tempdata in Game.PirateMgr.GetPirateAttackList())
        {
            if (tempdata.GetType() == 1)
            {
                InitItem(tempdata, id);
            }
            id++;
        }

        foreach (S2CWatchInfo watch in Game.MyMarchListMgr.WatchTowerInfoList)
        {
            InitItem(watch);
        }

        // The empty label is shown only while the list tab is active, so a rebuild during the
        // update tab leaves it hidden.
        if (id == 0 && Game.MyMarchListMgr.WatchTowerInfoList.Count == 0)
        {
            if (layerIndex.gameObject.activeSelf)
            {
                if (!EmptyLable.gameObject.activeSelf)
                {
                    EmptyLable.gameObject.SetActive(true);
                    EmptyLable.text = ExlDataMgr.GetText(4314);
                }
            }
        }
        // Grid layout is deferred until the rows created above are in place.
        Grid.GetComponent<UITable>().RepositionLate();
    }

    void OnDisable()
    {
        Game.Instance.MainCityDataEvt -= BuildUpdate;
    }

    /// <summary>
    /// When the building info is marked empty, every UI panel is closed; the list is still rebuilt
    /// afterwards.
    /// </summary>
    void BuildUpdate()
    {
        if (info != null && info.is_empty)
        {            
            WorldUIMain.Instance.CloseAllUIPanel();
        }
        InitInifo();
    }

    /// <summary>
    /// Row name counter follows the hint's intent, or 5 for a track record, matching the type the
    /// row itself computes.
    /// </summary>
    void InitItem(S2CWatchInfo watch)
    {
        if (EmptyLable.gameObject.activeSelf)
            EmptyLable.gameObject.SetActive(false);

        GameObject obj = NGUITools.AddChild(Grid, prefab);
        if (watch.type == 1)
        {
            SetObjName(obj, watch.hint.target.intent);
        }
        else
        {
            SetObjName(obj, 5);
        }
        
        WatchTowerItem item = obj.GetComponent<WatchTowerItem>();
        item.Init(this, watch);
        WatchTowerKey key = new WatchTowerKey();
        key.id = watch.id;
        key.type = watch.type;
        itemList.Add(key, new WatchTowerItemAndObj() { WatchTowerItem= item , Obj = item.gameObject });
       
    }

    /// <summary>
    /// Pirate rows always use the attack counter, and their key is the list index with type 1.
    /// </summary>
    void InitItem(PirateAnimationData watch, int id)
    {
        if (EmptyLable.gameObject.activeSelf)
            EmptyLable.gameObject.SetActive(false);


        GameObject obj = NGUITools.AddChild(Grid, prefab);
        SetObjName(obj, 1);

        WatchTowerItem item = obj.GetComponent<WatchTowerItem>();
        item.Init(this, watch);
        WatchTowerKey key = new WatchTowerKey();
        key.id = id;
        key.type = 1;
        itemList.Add(key, new WatchTowerItemAndObj() { WatchTowerItem = item, Obj = item.gameObject });
    }

    void InitUpdatePanel()
    {
        buildingUpdateMgr = NGUITools.AddChild(UpdatePanel, buildingUpdatePrefab).GetComponent<BuildingUpItemList>();
        buildingUpdateMgr.Init(info, BuildingCreateOrUpgradeState.EUpgrade);

        
    }

    /// <summary>
    /// Builds the level table from WatchTowerUP rows whose Extra is neither empty nor "0".
    /// </summary>
    void InitInformation()
    {
        main = NGUITools.AddChild(InfoParentPanel, InfoUIPrefab).GetComponent<InformationUI>();

        main.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(1096));
        main.SetInfoValueLableTwoLevelAndDesResizeHeight(ExlDataMgr.GetText(1328), ExlDataMgr.GetText(1102), false, true);

        List<ExlRow> levelUpList = new List<ExlRow>();
        for (int i = 0; i < ExlDataMgr.WatchTowerUP.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.WatchTowerUP.GetRowByIndex(i);
            string extraStr = row.GetRowField(ExlField_WatchTower.Extra).ToString();
            if (extraStr == "0" || string.IsNullOrEmpty(extraStr)) continue;
            levelUpList.Add(row);
        }

        // Each row except the last covers its ID up to the next ID minus 1; for example, IDs 1, 6,
        // 11 give "1~5", "6~10" and "11". isSelf marks the range that holds info.level, and the
        // last row matches only its exact level.
        for (int i = 1; i <= levelUpList.Count; i++)
        {
            if (i < levelUpList.Count)
            {
                bool isSelf = info.level >= int.Parse(levelUpList[i - 1].GetRowField(ExlField_WatchTower.ID).ToString()) &&
                    info.level < int.Parse(levelUpList[i].GetRowField(ExlField_WatchTower.ID).ToString());

                main.SetInfoValueLableTwoLevelAndDesResizeHeight(
                    levelUpList[i - 1].GetRowField(ExlField_WatchTower.ID).ToString() + "~" +
                    (int.Parse(levelUpList[i].GetRowField(ExlField_WatchTower.ID).ToString()) - 1).ToString(), levelUpList[i - 1].GetRowField(ExlField_WatchTower.Extra).ToString(), isSelf, false);
            }
            else
            {
                bool isSelf = info.level == int.Parse(levelUpList[i - 1].GetRowField(ExlField_WatchTower.ID).ToString());

                main.SetInfoValueLableTwoLevelAndDesResizeHeight(
                    levelUpList[i - 1].GetRowField(ExlField_WatchTower.ID).ToString(), levelUpList[i - 1].GetRowField(ExlField_WatchTower.Extra).ToString(), isSelf, false);
            }
        }
        main.Repositionlater();
    }

    /// <summary>
    /// Types 1 to 4 map to text entries; 5 and any other value give an empty string.
    /// </summary>
    static public string GetTitleText(int type)
    {
        string mesage = string.Empty;
        if (type == 1)
        {
            mesage = ExlDataMgr.GetText(1000);                          // 攻击
        }
        else if (type == 2)
        {
            mesage = ExlDataMgr.GetText(1004);                          // 运输
        }
        else if (type == 3)
        {
            mesage = ExlDataMgr.GetText(1002);                          // 侦察
        }
        else if (type == 4)
        {
            mesage = ExlDataMgr.GetText(1006);                          // 增援
        }
        return mesage;
    }

    /// <summary>
    /// The empty label is shown first; the rebuild below hides it again through InitItem if any row
    /// is created. A null argument skips straight to the rebuild.
    /// </summary>
    public void RemoveWatchTowerItem(S2CWatchInfo watch)
    {
        EmptyLable.gameObject.SetActive(true);
        EmptyLable.text = ExlDataMgr.GetText(4314);
        if (watch != null)
        {
            // The break is required, because removing from a Dictionary while enumerating it would
            // throw on the next step.
            foreach (KeyValuePair<WatchTowerKey, WatchTowerItemAndObj> item in itemList)
            {
                if (item.Key.id == watch.id && item.Key.type == watch.type)
                {
                    DestroyImmediate(item.Value.Obj);
                    itemList.Remove(item.Key);
                    break;
                }
            }
        }


        // Rebuilds every row anyway, so the single removal above only matters until this call.
        InitInifo();

        Grid.GetComponent<UITable>().Reposition();
        Grid.GetComponent<UITable>().RepositionLate();
    }

    /// <summary>
    /// Shows the empty label, then hides it inside the loop as soon as any entry exists, or in
    /// InitItem.
    /// </summary>
    void OnWatchTowerUpdate(S2CWatchInfo watch)
    {

        EmptyLable.gameObject.SetActive(true);
        EmptyLable.text = ExlDataMgr.GetText(4314);
        foreach (KeyValuePair<WatchTowerKey, WatchTowerItemAndObj> item in itemList)
        {
            if (EmptyLable.gameObject.activeSelf)
                EmptyLable.gameObject.SetActive(false);
            // A matching row is re-initialised in place, keeping its object and name; otherwise a
            // new row is appended after the loop.
            if (item.Key.id == watch.id && item.Key.type == watch.type)
            {
                item.Value.WatchTowerItem.Init(this, watch);
                Grid.GetComponent<UITable>().RepositionLate();

                return;
            }
        }

        // New records get a fresh row; Reposition lays it out immediately rather than deferring.
        InitItem(watch);       
        Grid.GetComponent<UITable>().Reposition();

    }
   
    /// <summary>
    /// These handlers are removed only in OnDestroy, so unlike the city-data handler they stay
    /// attached while the window is disabled.
    /// </summary>
    void Start()
    {
        Game.Instance.OnUpdateWatchTowerInfoListEvt += OnWatchTowerUpdate;
        Game.Instance.OnWatchTowerInfoRmEvt += RemoveWatchTowerItem;

        Grid.GetComponent<UITable>().RepositionLate();
    }

  
    void OnDestroy()
    {
        Game.Instance.OnUpdateWatchTowerInfoListEvt -= OnWatchTowerUpdate;
        Game.Instance.OnWatchTowerInfoRmEvt -= RemoveWatchTowerItem;
    }
  
  

    /// <summary>
    /// Opens the world search window with AddTrackingPositon as the callback for the chosen
    /// coordinates.
    /// </summary>
    void OnTracking()
    {
        GameObject worldSearchPanel = WorldUIMain.Instance.OpenWindows("Prefabs/WorldUI/WorldSearchUI");
        WorldSearchUI cd = worldSearchPanel.GetComponent<WorldSearchUI>();
        cd.Init(AddTrackingPositon, ExlDataMgr.GetText(1008));
    }
  
    /// <summary>
    /// Converts view coordinates to a world unit, then to its land unit, before sending the
    /// tracking request with the first argument fixed at 1.
    /// </summary>
    void AddTrackingPositon(int x, int y)
    {
        WorldUnit unit = World.TransformViewUnitToUnit(x, y);
        WorldUnit landUnit = World.TransformUnitToLand(unit.x, unit.y);
        GameSendMsg.C2SAddTrackingPosRoleId(1, landUnit.x, landUnit.y);
    }

    /// <summary>
    /// Types outside 1 to 5 leave the prefab's name unchanged. For example, the second transport
    /// row is named "item40001".
    /// </summary>
    private void SetObjName(GameObject obj, int type)
    {
        switch (type)
        {

            case 1:
                obj.name = "item" + attack;
                attack += 1;
                break;
            case 2:
                obj.name = "item" + transport;
                transport += 1;
                break;
            case 3:
                obj.name = "item" + sourt;
                sourt += 1;
                break;
            case 4:
                obj.name = "item" + help;
                help += 1;
                break;
            case 5:
                obj.name = "item" + track;
                track += 1;
                break;
        }
    }
}
