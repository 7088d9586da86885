/*
 * Drives a dock panel for one warship formation: it shows the ship slots, the carrier picker, the
 * state label, the troop count against capacity, the speed, the load and, when sending, the march
 * time, and it sends formation, carrier and march requests to the server. A caller first runs
 * InitFormationInfo, and for marches also InitSendArmy, InitRallySendArmy or SendParent. Game
 * events re-run InitFormationInfo with fresh data. AddAC builds the carrier scroll list once and
 * derives speed and capacity. ShipList holds unsent per-grid edits that GetAllNumByID and
 * SetFormationNumColor merge over the server formation until ClickAddOK submits them. States 4 and
 * 5 lock editing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_pb;
using Logic;

public class DockFormationInfo : MonoBehaviour
{
    public GameObject IsAlertObj;
    public DockFormationShip[] FormationShips;
    public UILabel Title;
    public UILabel AlertTitle;
    public UILabel FormationNum;
    /// <summary>
    /// Carrier speed truncated to a whole number in AddAC; GetSendTime multiplies it by a config
    /// factor to get the march time.
    /// </summary>
    private float ACSpeed;
    public UILabel SpeedNum;
    public UILabel LoadNum;
    public UILabel StateLabel;
    public GameObject DestroyerBtn;
    public UIButton AutoBtn;
    public UILabel AutoBtnLabel;
    public UIButton OkBtn;
    public UILabel OkBtnLabel;
    public GameObject ChangStateBtn;
    public UILabel ChangStateLabel;
    public UIScrollView SV;
    public UIGrid ACPartent;
    public GameObject SendArmyTime;
    public UILabel SemdArmyTimeLabel;
    /// <summary>
    /// Each colour is given as RGB bytes divided by 255, so the channels fall in 0..1.
    /// </summary>
    private Color Blue = new Color( 75f / 255, 182f / 255, 241f / 255, 1);
    private Color Yellow = new Color(1, 220f / 255, 59f / 255, 1);
    private Color Gray = new Color(142f / 255, 142f / 255, 142f / 255, 1);

    /// <summary>
    /// Unsent slot edits keyed by grid id. An entry overrides the server ship on the same grid in
    /// every count, and the whole map is dropped on each InitFormationInfo and on auto add or auto
    /// cut.
    /// </summary>
    private Dictionary<int, S2CTroopInfo> ShipList = new Dictionary<int, S2CTroopInfo>();
    /// <summary>
    /// Last server formation passed to InitFormationInfo. Most refresh paths reuse it, so it must
    /// be set before any event handler runs.
    /// </summary>
    private S2CWarShipFormation FprmationInfo;

    /// <summary>
    /// NGUI colour-tag prefixes; SetFormationNumColor closes each one with "[-]".
    /// </summary>
    private string Green = "[9BFF7C]";
    private string Red = "[FF5353]";
    private string BlueText = "[7BCFFF]";

    /// <summary>
    /// Parent send window set by SendParent. When it is present, the march target and the march
    /// request come from it instead of this panel's own fields.
    /// </summary>
    private WorldArmSendFormationUI SendFormationUI;

    /// <summary>
    /// Percent-style bonus added to the speed multiplier in AddAC when the target is a pirate. It
    /// is only ever assigned, never cleared here.
    /// </summary>
    private int PirateSpeed = 0;

    /// <summary>
    /// Tip texts loaded in Awake. SetFormationNumColor picks one into FormationNumTip to match the
    /// suffixes it appends to the count.
    /// </summary>
    private string NumTip1 = string.Empty;
    private string NumTip2 = string.Empty;
    private string NumTip3 = string.Empty;
    private string NumTip4 = string.Empty;
    private string NumTip5 = string.Empty;
    [HideInInspector]
    public DockSelectShipNum SelectShipNum;

    public int FormationID = 0;
    public GameObject ArrowBtns;
    public UIScrollView ArrowScrollview;
    /// <summary>
    /// Produce id of the shown carrier when its state is non-zero, else -999; UpdateCV uses it to
    /// find the refreshed carrier.
    /// </summary>
    private int ACProduceID;
    /// <summary>
    /// Formation state from the server. 0 zeroes the counts and disables the Auto and OK buttons,
    /// and 4 or 5 lock editing.
    /// </summary>
    public int State = 0;
    /// <summary>
    /// Becomes true once the player presses Auto. After that SetAutoBtn2 stops resetting the label
    /// and stops switching to cut mode by itself.
    /// </summary>
    private bool ClickAutoBtn = false;
    /// <summary>
    /// Formation capacity from SetNumAll. AddShipList caps a slot's default count at All / 6.
    /// </summary>
    private int All = 0;
    /// <summary>
    /// Carrier currently assigned to this formation, or null.
    /// </summary>
    private S2CAirCraftCarrier ThsiAC;
    [HideInInspector]
    public bool HaveReliefTroops = false;
    public bool SendArmy = false;
    /// <summary>
    /// True when the next Auto press should request an auto cut instead of an auto add.
    /// </summary>
    private bool isCut = false;
    public bool IsMarching = false;

    public GameObject LeftBtn;
    public GameObject RightBtn;
    private Vector3 PositioUP = new Vector3(-171, 56, 0);
    private Vector3 PositioCenter = new Vector3(-171, 28, 0);
    public UICenterOnChild CenterOnChild;
    public SpringPanel ACSpringPanel;
    /// <summary>
    /// Children index of the carrier bound to this formation; 0 is the "no carrier" entry.
    /// </summary>
    private int FormationACIndex = 0;
    /// <summary>
    /// Carrier list items by index. Index 0 is the empty entry and 1..n follow the order of
    /// CVInfoList.
    /// </summary>
    private Dictionary<int, GameObject> Children = new Dictionary<int, GameObject>();
    private GameObject Child;
    /// <summary>
    /// Target grid coordinates; -1 until InitSendArmy or InitRallySendArmy sets them.
    /// </summary>
    private int xIndex = -1;
    private int yIndex = -1;
    private int pirateID = 0;
    private WorldMarchEnum type = WorldMarchEnum.AttackLand;
    private string FormationNumTip = string.Empty;
    private long roleId;
    private long userId;
    /// <summary>
    /// Rally wait time, sent only with rally marches in OnMarchGo.
    /// </summary>
    private int RallyTime = 0;
    /// <summary>
    /// Loads the carrier list item prefab and the tip texts, and hides the guide-only and
    /// march-time widgets. With exactly one formation, it asks the server about the first peace
    /// period when role data slot 114 is 1; otherwise it clears that flag.
    /// </summary>
    void Awake()
    {
        State = 0;
        Child = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Dock/DockChooseACList", false, true, true);
        NumTip1 = ExlDataMgr.GetText(2134);
        NumTip2 = ExlDataMgr.GetText(2135);
        NumTip3 = ExlDataMgr.GetText(2136);
        NumTip4 = ExlDataMgr.GetText(2137);
        NumTip5 = ExlDataMgr.GetText(2138);
        DestroyerBtn.SetActive(false);
        SendArmyTime.SetActive(false);

        if (Game.DockMgr.WarShipFormation.Count == 1)
        {

            if (Singleton<Game>.Instance.RoleData[114] == 1)
            { 
                GameSendMsg.C2SIsFristPeaceTime();
                DockUI.IsFristPeaceTime = true;
            }
            else
            { 
                DockUI.IsFristPeaceTime = false;
            }
        }
    }
    /// <summary>
    /// Hooks every Game event that can change this formation, its carrier or the boosts, plus the
    /// scroll list's centering callback. GetPrepareFormation and RoleBoostsUpdateTo share one
    /// handler, as do GetSupportArmy and GetReinforcesArmy. OnDisable must remove exactly the same
    /// set, or a hidden panel would keep refreshing and a re-enabled one would get each event
    /// twice.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.OneFormation += UpdateOneFormation;

        Singleton<Game>.Instance.GetSupportArmy += GetsupportArmy;
        Singleton<Game>.Instance.OneFormationState += FormationChangState;//状态改变
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent += UpdateCV;
        Singleton<Game>.Instance.GetAlertFormation += UpdateFprmation;
        Singleton<Game>.Instance.GetPrepareFormation += PrepareFormation;
        Singleton<Game>.Instance.RoleBoostsUpdateTo += PrepareFormation;
        Singleton<Game>.Instance.GetReinforcesArmy += GetsupportArmy;
        CenterOnChild.onFinished += InitCurrentAC;
        Singleton<Game>.Instance.IsFristPeaceTime += FristPeaceTime;//首段和平期
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.OneFormation -= UpdateOneFormation;

        Singleton<Game>.Instance.GetSupportArmy -= GetsupportArmy;
        Singleton<Game>.Instance.OneFormationState -= FormationChangState;//状态改变
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= UpdateCV;
        Singleton<Game>.Instance.GetAlertFormation -= UpdateFprmation;
        Singleton<Game>.Instance.GetPrepareFormation -= PrepareFormation;
        Singleton<Game>.Instance.RoleBoostsUpdateTo -= PrepareFormation;
        Singleton<Game>.Instance.GetReinforcesArmy -= GetsupportArmy;
        CenterOnChild.onFinished -= InitCurrentAC;
        Singleton<Game>.Instance.IsFristPeaceTime -= FristPeaceTime;//首段和平期
    }

   
    /// <summary>
    /// Acts only when exactly one formation exists and the panel is in send mode. A positive index
    /// while the dock level is below a config threshold turns on peace-period mode: the state
    /// button and alert marker are hidden and the label is centred. Any other case restores the
    /// normal layout.
    /// </summary>
    void FristPeaceTime(int index)
    {
        if (Game.DockMgr.WarShipFormation.Count == 1)
        {
            if (SendArmy)
            {
               if (index > 0 && Game.CityMgr.BuildLevel(BuildingType.Dock) < int.Parse( ExlField_GameConfig.GetArg2(79).ToString()))
               {
                   DockUI.IsFristPeaceTime = true;
                   ChangStateBtn.SetActive(false);
                   StateLabel.gameObject.transform.localPosition = PositioCenter;
                   IsAlertObj.SetActive(false);
                   AlertTitle.text = string.Format(ExlDataMgr.GetText(2142), FormationID);
               }
               else
               {
                   DockUI.IsFristPeaceTime = false;
                   ChangStateBtn.SetActive(true);
                   StateLabel.gameObject.transform.localPosition = PositioUP;
                   IsAlertObj.SetActive(true);
                }
            }
        }
     }

    /// <summary>
    /// When the centred carrier differs from the formation's own, the player is asked first.
    /// Confirming goes to CloseUIWindow2, which applies the carrier change through IfSendArmy, and
    /// cancelling just closes. The prompt text depends on whether the "no carrier" entry is
    /// centred.
    /// </summary>
    public void CloseUIWindow()
    {
        if (ChangeCV())
        {
            MessageCase MC = new MessageCase();
            if (CenterOnChild.centeredObject != null && CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index == 0)
            {
                MC.Show(ExlDataMgr.GetText(2112), WorldUIMain.Instance.CenterCityUI, CloseUIWindow2, CloseUIWindow3, null, null, ExlDataMgr.GetText(2161));
            }
            else
            {
                MC.Show(ExlDataMgr.GetText(2111), WorldUIMain.Instance.CenterCityUI, CloseUIWindow2, CloseUIWindow3, null, null, ExlDataMgr.GetText(2129));
            }
        }
        else
        {
            WorldUIMain.Instance.CloseWindows(null);
        }
    }
    /// <summary>
    /// IfSendArmy here takes the ChangeAC branch, because the centred carrier differs from
    /// FormationACIndex. When OK is disabled, a message is pushed instead.
    /// </summary>
    void CloseUIWindow2(System.Object obj)
    {
        if (OkBtn.isEnabled)
        {
            IfSendArmy();
        }
        else
        {
            MessageTotalMgr.Instance.PushMessage(-120018, false);
        }
    }
    void CloseUIWindow3(System.Object obj)
    {
        WorldUIMain.Instance.CloseWindows(null);
    }
    /// <summary>
    /// Ignores its argument. It looks up the carrier by the cached ACProduceID, so no match is
    /// found while that id is -999.
    /// </summary>
    private void UpdateCV(S2CAirCraftCarrier info)
    {
        foreach (var item in Game.CVMgr.CVInfoList)
        {
            if (item.produceId == ACProduceID)
            {
                AddAC(item);
                break;
            }
        }
    }
    /// <summary>
    /// First resets the widgets to the normal layout, then adjusts them by state. State 0 hides the
    /// state button. For any other formation, or during the first peace period, the button stays
    /// enabled with text 2139 but is hidden in peace. For the alert formation outside peace, the
    /// alert marker replaces the title and the button is disabled.
    /// </summary>
    void AlertFormationID()
    {
        ChangStateBtn.SetActive(true);
        StateLabel.gameObject.transform.localPosition = PositioUP;
        IsAlertObj.SetActive(false);
        Title.transform.parent.gameObject.SetActive(true);
        SetFormationNumColor();
        if (State == 0)
        {
            ChangStateBtn.SetActive(false);
            StateLabel.gameObject.transform.localPosition = PositioCenter;
        }
        else
        {
            if (FormationID != Game.DockMgr.AlertFormationID || DockUI.IsFristPeaceTime)
            {
                ChangStateBtn.GetComponent<UIButton>().isEnabled = true;
                ChangStateLabel.text = ExlDataMgr.GetText(2139);
                if (DockUI.IsFristPeaceTime)
                {
                    ChangStateBtn.SetActive(false);
                    StateLabel.gameObject.transform.localPosition = PositioCenter;
                }
                else
                {
                    ChangStateBtn.SetActive(true);
                    StateLabel.gameObject.transform.localPosition = PositioUP;
                }
            }
            else
            {
                IsAlertObj.SetActive(true);
                Title.transform.parent.gameObject.SetActive(false);
                ChangStateBtn.GetComponent<UIButton>().isEnabled = false;
                ChangStateLabel.text = ExlDataMgr.GetText(2140);
            }
        }
    }
    /// <summary>
    /// Prepared ships and boosts only show on the alert formation, so the other formations skip the
    /// refresh.
    /// </summary>
    void PrepareFormation()
    {
        if (FormationID == Game.DockMgr.AlertFormationID)
        {
            UpdateFprmation();
        }
    }
    /// <summary>
    /// Re-runs the full init with the cached formation, after CityOutSortMgr rebuilds its carrier
    /// data.
    /// </summary>
    void UpdateFprmation()
    {
        CityOutSortMgr.Instance.InitCV();
        InitFormationInfo(FprmationInfo, FormationID, SendArmy, IsMarching);
    }

    /// <summary>
    /// Closes the loading indicator opened by ClickAutoAdd for any formation's update, but re-inits
    /// only when the update is for this panel's formation.
    /// </summary>
    void UpdateOneFormation(net_pb.S2CWarShipFormation info)
    {
        LittleLoading.Close();
        CityOutSortMgr.Instance.InitCV();
        if (info.formationId == FormationID)
        {
            InitFormationInfo(info, FormationID, SendArmy, IsMarching);
        }
    }

    void GetsupportArmy()
    {
        InitFormationInfo(FprmationInfo, FormationID, SendArmy, IsMarching);
    }
    /// <summary>
    /// The event payload is ignored. The current data for this formation is looked up in DockMgr
    /// instead.
    /// </summary>
    void FormationChangState(PBIntKeyValue info)
    {
        foreach (var item in Game.DockMgr.WarShipFormation)
        {
            if (item.formationId == FormationID)
            {
                InitFormationInfo(item, FormationID, SendArmy, IsMarching);
            }
        }
    }
    /// <summary>
    /// States 4 and 5 hide the OK, Auto and arrow controls and freeze the carrier scroll view; any
    /// other state shows them.
    /// </summary>
    public void SetBtnsFalse()
    {
        if (State == 4 || State == 5)
        {
            OkBtn.gameObject.SetActive(false);
            AutoBtn.gameObject.SetActive(false);
            ArrowBtns.SetActive(false);
            ArrowScrollview.enabled = false;
        }
        else
        {
            OkBtn.gameObject.SetActive(true);
            AutoBtn.gameObject.SetActive(true);
            ArrowBtns.SetActive(true);
            ArrowScrollview.enabled = true;
        }
    }
    public void setSpeedNum(float Speed)
    {
    }

    /// <summary>
    /// Maps the tile type to a march type: null means OccupyLand, 5 AttackCity, 4 QijiRally, 101
    /// LittleWonder and 6 AttackLand. Types 7..10 give AttackRes or OccupyRes depending on attack,
    /// and 11 is a pirate. Any other type keeps the previous march type.
    /// </summary>
    public void InitSendArmy(PBRss rss, int x, int y, int pirateid = 0, bool attack = false)
    {
        xIndex = x;
        yIndex = y;
        pirateID = pirateid;
        if (rss == null)
        {
            type = WorldMarchEnum.OccupyLand;
        }
        else
        {
            if (rss.type == 5)
            {
                type = WorldMarchEnum.AttackCity;
            }
            else if (rss.type == 4)
            {
                type = WorldMarchEnum.QijiRally;
            }
            else if (rss.type == 101)
            {
                type = WorldMarchEnum.LittleWonder;
            }
            else if (rss.type == 6)
            {
                type = WorldMarchEnum.AttackLand;
            }
            else if (rss.type == 11)
            {
                // The pirate key joins the tile's unit x and y with no separator. The pirate id is
                // Level + num * 21, so level 3 with num 2 gives 45. If no pirate data exists, the
                // method returns before roleId and userId are stored.
                WorldUnit Unit = World.TransformLandToUnit(rss.point.x, rss.point.y);
                PirateData data = Game.PirateMgr.GetADictionary("Pirate" + Unit.x + Unit.y);
                if (data == null)
                {
                    return;
                }
                pirateID = data.Level + data.num * 21;
                type = WorldMarchEnum.PVEAttack;
            }
            else if (rss.type >= 7 && rss.type <= 10)
            {
                if (attack)
                {
                    type = WorldMarchEnum.AttackRes;
                }
                else
                {
                    type = WorldMarchEnum.OccupyRes;
                }
            }
        }
        if (rss != null)
        {
            roleId = rss.roleId;
            userId = rss.userId;
        }
    }
    /// <summary>
    /// Unlike InitSendArmy, it converts the tile point to unit coordinates itself, so rss must not
    /// be null. For PVE rallies it recomputes the pirate id from pirate data and keeps the passed
    /// id when none is found.
    /// </summary>
    public void InitRallySendArmy(net_pb.PBRss rss, int time, WorldMarchEnum type, int pirateid = 0)
    {
        WorldUnit Unit = World.TransformLandToUnit(rss.point.x, rss.point.y);
        xIndex = Unit.x;
        yIndex = Unit.y;
        pirateID = pirateid;
        this.type = type;
        RallyTime = time;
        roleId = rss.roleId;
        userId = rss.userId;
        if (type == WorldMarchEnum.PVERally)
        {
            PirateData data = Game.PirateMgr.GetADictionary("Pirate" + xIndex + yIndex);
            if (data != null)
            {
                pirateID = data.Level + data.num * 21;
            }
        }
    }
    /// <summary>
    /// OccupyLand, LittleWonder and PVEAttack send -1 for both owner ids. Rallies other than Qiji
    /// need an alliance, or an error box is shown. Qiji rallies always target
    /// World.QijiPositionUnit, and all rallies carry RallyTime. Every path, the error one included,
    /// closes all windows at the end.
    /// </summary>
    public void OnMarchGo()
    {
        if (type == WorldMarchEnum.OccupyLand)
        {
            GameSendMsg.C2SMarch(type, xIndex, yIndex, -1, -1, FormationID, pirateID);
        }
        else if (type == WorldMarchEnum.LittleWonder)
        {
            GameSendMsg.C2SMarch(type, xIndex, yIndex, -1, -1, FormationID, pirateID);
        }
        else if (type == WorldMarchEnum.PVEAttack)
        {
            GameSendMsg.C2SMarch(type, xIndex, yIndex, -1, -1, FormationID, pirateID);
        }
        else if (type == WorldMarchEnum.QijiRally || type == WorldMarchEnum.PVERally || type == WorldMarchEnum.CityRally)
        {
            if (!Game.AlliancesMgr.AllianceState && type != WorldMarchEnum.QijiRally)
            {
                ErrorBox.InitErrorBox(ExlDataMgr.GetText(204), false, false);
            }
            else if (type == WorldMarchEnum.QijiRally)
            {
                GameSendMsg.C2SMarch(type, World.QijiPositionUnit.x, World.QijiPositionUnit.y, roleId, userId, FormationID, pirateID, null, RallyTime);
            }
            else
            {
                GameSendMsg.C2SMarch(type, xIndex, yIndex, roleId, userId, FormationID, pirateID, null, RallyTime);
            }
        }
        else
        {
            GameSendMsg.C2SMarch(type, xIndex, yIndex, roleId, userId, FormationID, pirateID);
        }
        WorldUIMain.Instance.CloseAllWindows();
    }
    /// <summary>
    /// The order matters here. SetState computes All before AlertFormationID refreshes the counts,
    /// and AddAC sets the carrier and capacity before the slots are filled with that capacity.
    /// </summary>
    public void InitFormationInfo(S2CWarShipFormation info, int formationID, bool SendArmy = false, bool IsMarching = false)
    {
        if (UIGuideMgr.gettype() && UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 13)
        {
            DestroyerBtn.SetActive(true);
        }
        this.SendArmy = SendArmy;
        this.IsMarching = IsMarching;
        FormationID = formationID;
        if (!SendArmy)
        {
            Title.text = string.Format(ExlDataMgr.GetText(2141), formationID);
        }
        else
        {
            Title.text = string.Format(ExlDataMgr.GetText(2142), formationID);
        }
        if (DockUI.IsFristPeaceTime)
        {
            ChangStateBtn.SetActive(false);
            StateLabel.gameObject.transform.localPosition = PositioCenter;
        }
        else
        {
            AlertTitle.text = string.Format(ExlDataMgr.GetText(2144), formationID);
            ChangStateBtn.SetActive(true);
            StateLabel.gameObject.transform.localPosition = PositioUP;
        }
        FprmationInfo = info;
        State = info.state;
        SetState();
        AlertFormationID();
        // A non-positive carrier id shows the empty carrier. If the id is not found in CVInfoList,
        // AddAC is skipped and the previous ThsiAC stays.
        if (info.airCraft <= 0)
        {
            AddAC(null);
        }
        else
        { 
            foreach (var item in Game.CVMgr.CVInfoList)
            {
                if (item.produceId == info.airCraft)
                {
                    AddAC(item);
                    break;
                }
            }
        }

        if (FprmationInfo.ship != null)
        {
            // Every slot is first emptied, then each slot is filled from the server ship with the
            // same grid id.
            for (int i = 0; i < FormationShips.Length; i++)
            {
                FormationShips[i].InitFormationID(formationID);
                FormationShips[i].InitShip(null, All);
            }
            for (int j = 0; j < FormationShips.Length; j++)
            {
                foreach (var item in info.ship)
                {
                    if (FormationShips[j].GridID == item.gridId)
                    {
                        FormationShips[j].InitShip(item, All);
                    }
                }
            }
        }
        // Any unsent edits are discarded on every refresh, so a server push overwrites what the
        // player was arranging.
        ShipList.Clear();
        SetFormationNumColor();
       
       
        if (SendArmy)
        {
            SendArmyTime.SetActive(true);
            int time = GetSendTime();
            // During guide step 11 with a pirate target, the shown march time is capped at a
            // config value.
            if (UIGuideMgr.gettype() && UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 11 && time > int.Parse(ExlField_GameConfig.GetArg1(92)) && pirateID > 0)
            { 
                 time = int.Parse(ExlField_GameConfig.GetArg1(92));
            }
            SemdArmyTimeLabel.text = DateTimeExtend.ToSmartTimeFormatString(time);
            
        }
    }
    /// <summary>
    /// Starts from the player's city point, converted to unit coordinates, and ends at the parent
    /// window's target when SendParent was called, else at this panel's xIndex and yIndex. Speed is
    /// ACSpeed scaled by config arg 17.
    /// </summary>
    public int GetSendTime()
    {
        if (SendFormationUI != null)
        {
            WorldUnit Unit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
            return (int)WorldMarchMgr.GetMoveTotalTime(new Vector2(Unit.x, Unit.y), new Vector2(SendFormationUI.xIndex, SendFormationUI.yIndex), 
                ACSpeed * float.Parse(ExlField_GameConfig.GetArg2(17)));
        }
        else
        {
            WorldUnit Unit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
            return (int)WorldMarchMgr.GetMoveTotalTime(new Vector2(Unit.x, Unit.y),
                new Vector2(xIndex, yIndex), ACSpeed * float.Parse(ExlField_GameConfig.GetArg2(17)));
        }
    }
    public void SendParent(WorldArmSendFormationUI SendFormationUI)
    {
        this.SendFormationUI = SendFormationUI;
    }
    /// <summary>
    /// A num of -999 means "as many as possible": what GetAllNumByID reports free for this grid,
    /// capped at All / 6. With All 600 and 250 free, the slot gets 100. The grid's earlier edit is
    /// replaced, and with ChangeNum the first matching slot widget is updated.
    /// </summary>
    public void AddShipList(int gridid, int ShipId, int num = -999, bool ChangeNum = true)
    {
        if (num == -999)
        {
            num = GetAllNumByID(ShipId, gridid);
            if (num > All / 6)
            {
                num = All / 6;
            }
        }
        if (ShipList.ContainsKey(gridid))
        {
            ShipList.Remove(gridid);
        }
        S2CTroopInfo shipinfo = new S2CTroopInfo();
        shipinfo.id = ShipId;
        shipinfo.count = num;
        ShipList.Add(gridid, shipinfo);
        if (ChangeNum)
        {
            for (int i = 0; i < FormationShips.Length; i++)
            {
                if (FormationShips[i].GridID == gridid)
                {
                    FormationShips[i].InitNumAndIcon(ShipId, num, All);
                    break;
                }
            }
        }
        SetFormationNumColor();
    }
    /// <summary>
    /// States 0, 4 and 5 disable both buttons and stop there. During guide steps 10, 13 and 28 the
    /// label is forced to the add text. Otherwise, before the player has pressed Auto, the button
    /// switches itself to cut mode once every slot reports Full.
    /// </summary>
    void SetAutoBtn2()
    {
        if (!ClickAutoBtn)
        {
            AutoBtnLabel.text = ExlDataMgr.GetText(2145);
            isCut = false;
        }
        if (State == 4 || State == 5 || State == 0)
        {
            AutoBtn.isEnabled = false;
            AutoBtnLabel.color = Gray;

            OkBtn.isEnabled = false;
            OkBtnLabel.color = Gray;
            return;
        }
        else
        {
            AutoBtn.isEnabled = true;
            AutoBtnLabel.color = Color.white;

            OkBtn.isEnabled = true;
            OkBtnLabel.color = Color.white;
        }

        if (UIGuideMgr.gettype())
        {
            if (UIGuideMgr.Instance.GuideId == 10 || UIGuideMgr.Instance.GuideId == 13 || UIGuideMgr.Instance.GuideId == 28)
            {
                AutoBtnLabel.text = ExlDataMgr.GetText(2145);
                isCut = false;
                return;
            }
        }

        if (isCut)
        {
            AutoBtnLabel.text = ExlDataMgr.GetText(2146);
        }
        else
        {
            AutoBtnLabel.text = ExlDataMgr.GetText(2145);
            if (!ClickAutoBtn)
            {
                for (int i = 0; i < FormationShips.Length; i++)
                {
                    if (!FormationShips[i].Full)
                    {
                        return;
                    }
                }
                isCut = true;
                AutoBtnLabel.text = ExlDataMgr.GetText(2146);
            }

        }
    }
    /// <summary>
    /// Only evaluates the buttons when the centred carrier is the formation's own. Any other
    /// carrier disables Auto and leaves OK as it is, and with nothing centred nothing changes.
    /// </summary>
    void SetAutoBtn()
    {
        if (CenterOnChild.centeredObject != null)
        {
            if (CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index != FormationACIndex)
            {
               
                AutoBtn.isEnabled = false;
                AutoBtnLabel.color = Gray;
            }
            else
            {
                SetAutoBtn2();
            }
        }
    }
    void AddAC(S2CAirCraftCarrier AC)
    {
        // The list is built only once, on the first call. Later calls just find the child bound to
        // this formation again.
        if (ACPartent.transform.childCount == 0)
        {
            GameObject NewChild = null;
            NewChild = NGUITools.AddChild(ACPartent.gameObject, Child);
            NewChild.GetComponent<DockChooseACList>().InitDockChooseACList(null, 0);
            // Entry 0 is the empty "no carrier" item. Each carrier then gets the next index, and
            // the one whose formationId matches becomes FormationACIndex.
            int i = 0;
            Children.Add(i, NewChild);
            NewChild.name = "ACList00" + i;

            foreach (var item in Game.CVMgr.CVInfoList)
            {
                i++;

                if (item.formationId == this.FormationID)
                {
                    FormationACIndex = i;
                }
                NewChild = NGUITools.AddChild(ACPartent.gameObject, Child);
                // Names are zero-padded to three digits, so 7 gives ACList007 and 42 gives
                // ACList042.
                if (i < 10)
                {
                    NewChild.name = "ACList00" + i;
                }
                if (i < 100 && i >= 10)
                {
                    NewChild.name = "ACList0" + i;
                }
                if (i >= 100)
                {
                    NewChild.name = "ACList" + i;
                }
                Children.Add(i, NewChild);
                NewChild.GetComponent<DockChooseACList>().InitDockChooseACList(item, i);
            }
            // The scroll view is switched off and on again. InitPosition runs 0.1 s later, once
            // the grid has laid out, to centre on the formation's carrier.
            SV.gameObject.SetActive(false);
            SV.gameObject.SetActive(true);
            InitLeftRightBtns();
            Invoke("InitPosition", 0.1f);
        }
        else
        {
            for (int i = 0; i < Children.Count; i++)
            {
                if (Children.ContainsKey(i) && Children[i].GetComponent<DockChooseACList>().ThsiAC != null && Children[i].GetComponent<DockChooseACList>().ThsiAC.formationId == FormationID)
                {
                    FormationACIndex = i;
                    SetOkBtnText();
                }
            }
        }
        ThsiAC = AC;
        SetNumAll();
        SetLoadNum();
        // A carrier with state 0 counts as no carrier: index 0, ACProduceID -999 and speed 0.
        // Speed is only recomputed while the OK button is visible.
        if (AC != null && AC.state != 0)
        {
            ACProduceID = AC.produceId;
            ExlRow Info = ExlDataMgr.CVData.GetRowById(AC.infoId);
            if (Info != null)
            {
                if (OkBtn.gameObject.activeSelf)
                {
                    if (SendFormationUI != null && SendFormationUI.pirateID > 0 || pirateID != 0)
                    {
                        PirateSpeed = int.Parse(ExlField_GameConfig.GetArg1(87));
                    }
                    // Speed is a flat sum (level base, table buffs, skill adds and role boosts for
                    // two ids) times (10000 + percent adds + PirateSpeed) / 10000. A flat 300 with
                    // 2500 in percents gives 300 * 12500 / 10000 = 375, which is then truncated.
                    ACSpeed = (float)(ExlField_CVData.GetSpeedRealValue(AC.infoId, AC.level) + ExlField_CVData.GetAddBuffer(AC.infoId, 114) + Game.CVMgr.GetCVSkillAdd(AC.produceId, 114) + ExlField_CVData.GetAddBuffer(AC.infoId, 104) + Game.CVMgr.GetCVSkillAdd(AC.produceId, 104) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(114) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(104)) * (float)(10000 + ExlField_CVData.GetAddBuffer(AC.infoId, 214) + Game.CVMgr.GetCVSkillAdd(AC.produceId, 214) + ExlField_CVData.GetAddBuffer(AC.infoId, 204) + Game.CVMgr.GetCVSkillAdd(AC.produceId, 204) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(214) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(204) + PirateSpeed) / 10000f;
                    ACSpeed = (int)ACSpeed;
                    SpeedNum.text = GameCoinUtil.ToQianFenHaoString((int)ACSpeed) + " " + ExlDataMgr.GetText(4901);
                }
                SetFormationNumColor();
            }
        }
        else
        {
            FormationACIndex = 0;
            ACProduceID = -999;
            if (OkBtn.gameObject.activeSelf)
            {
                ACSpeed = 0;
                SpeedNum.text = "0" + " " + ExlDataMgr.GetText(4901);
            }
        }
    }
    /// <summary>
    /// Free ships of one type for a grid. It counts the type already in this formation plus the
    /// idle ships in the barracks, then subtracts what grids 4..9 hold, skipping the asked grid
    /// unless DonotContainself is set. For each grid a pending edit wins over the server ship. With
    /// 50 on grid 4, 30 on grid 5 and 100 idle, asking for grid 4 gives 180 - 30 = 150.
    /// </summary>
    public int GetAllNumByID(int shipid, int gridid, bool DonotContainself = false)
    {
        int Num = 0;
        if (FprmationInfo != null && FprmationInfo.ship != null)//FprmationInfo当前队列信息
        {
            foreach (var item in FprmationInfo.ship)
            {
                if (item.warShipId == shipid)
                {
                    Num = Num + item.num;
                }
            }
        }
        foreach (var item in Game.BarrackMgr.BarrackInfo)//船只信息
        {
            if (item.id == shipid)
            {
                Num = Num + item.count;
            }
        }
        for (int i = 4; i <= 9; i++)
        {
            if (i == gridid && !DonotContainself)
                continue;

            if (ShipList.ContainsKey(i))
            {
                if (ShipList[i].id == shipid)
                {
                    Num = Num - ShipList[i].count;
                }
            }
            else if (FprmationInfo != null && FprmationInfo.ship != null)
            {
                foreach (var item in FprmationInfo.ship)
                {
                    if (item.warShipId == shipid && item.gridId == i)
                    {
                        Num = Num - item.num;
                    }
                }
            }
        }

        // Under this all-out condition prepared ships are not added. Otherwise the prepared pool
        // from DockMgr is added, but only when the formation has ship data.
        if (Game.DockMgr.GetGoAllOut() && FormationID != Game.DockMgr.AlertFormationID && Game.DockMgr.SomeoneAttackMe && Game.DockMgr.IfAlertFormationAtHome(0))
        {
            return Num;
        }
        else
        {
            if (FprmationInfo != null && FprmationInfo.ship != null)
            {
                Num = Num + Game.DockMgr.GetAllPrepare(shipid);
            }
            return Num;
        }
    }
    /// <summary>
    /// Opens the carrier selection window and passes the formation's current carrier id, or -9999
    /// when no formation is loaded.
    /// </summary>
    public void ClickCV()
    {
        GameObject obj = WorldUIMain.Instance.OpenWindows("Prefabs/Dock/DockSelectAC");
        DockSelectAC Select = obj.GetComponent<DockSelectAC>();
        int produceId = -9999;
        if (FprmationInfo != null)
        {
            produceId = FprmationInfo.airCraft;
        }
        Select.InitSelectAC(this, FprmationInfo, produceId);
    }
    /// <summary>
    /// In cut mode it requests an auto cut. Otherwise it requests an auto add when CanAdd finds
    /// spare ships, or pushes a message, which is hidden during guide steps 10, 13 and 28. Both
    /// branches flip isCut, and the add branch shows the cut label even when nothing was added. The
    /// server reply arrives through UpdateOneFormation.
    /// </summary>
    public void ClickAutoAdd()
    {
        ClickAutoBtn = true;
        if (isCut)
        {
            GameSendMsg.C2SAutoCutFormation(FormationID);
            LittleLoading.Open(3);
            ShipList.Clear();
            isCut = !isCut;
        }
        else
        {
            if (CanAdd())
            {
                GameSendMsg.C2SAutoAddFormation(FormationID);
                LittleLoading.Open(3);
                ShipList.Clear();
            }
            else
            {
                if (!(UIGuideMgr.gettype() && (UIGuideMgr.Instance.GuideId == 10 || UIGuideMgr.Instance.GuideId == 13 || UIGuideMgr.Instance.GuideId == 28)))
                {
                    MessageTotalMgr.Instance.PushMessage(-120023, false);
                }
            }
            isCut = !isCut;
            AutoBtnLabel.text = ExlDataMgr.GetText(2146);
        }

        Game.C2CGuide();
    }
    /// <summary>
    /// In send mode the edits go out at once. Otherwise, if a pending edit puts a different ship
    /// type on an occupied grid while reinforcements are counted, the player must confirm first.
    /// </summary>
    public void ClickAddOK()
    {
        if (SendArmy)
        {
            ClickAddOK3();
            return;
        }
        if (FprmationInfo != null && FprmationInfo.ship != null)
        {
            foreach (var item in FprmationInfo.ship)
            {
                if (ShipList.ContainsKey(item.gridId))//是否有下阵的
                {
                    if (ShipList[item.gridId].id != item.warShipId && ShipList[item.gridId].id > 0 && item.warShipId > 0 && ShipList[item.gridId].count > 0 && HaveReliefTroops)
                    {
                        MessageCase MC = new MessageCase();
                        MC.Show(ExlDataMgr.GetText(2148), WorldUIMain.Instance.CenterCityUI, ClickAddOK2, null);
                        return;
                    }
                }
            }
        }
        ClickAddOK3();
    }

    /// <summary>
    /// True as soon as any ship type already in the formation has prepared ships, which are ignored
    /// under the all-out condition, or idle barrack ships. An empty or unloaded formation gives
    /// false.
    /// </summary>
    private bool CanAdd()
    {
        if (FprmationInfo != null && FprmationInfo.ship != null)
        {
            foreach (var item in FprmationInfo.ship)
            {
                if(Game.DockMgr.GetGoAllOut() && FormationID != Game.DockMgr.AlertFormationID && Game.DockMgr.SomeoneAttackMe && Game.DockMgr.IfAlertFormationAtHome(0))
                {
                }
                else if (Game.DockMgr.GetAllPrepare(item.warShipId) > 0) 
                {
                    return true;
                }
                if (Game.BarrackMgr.GetShipNumById(item.warShipId) > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    void ClickAddOK2(System.Object obj)
    {
        ClickAddOK3();
    }
    public void ClickAddOK3()
    {
        ChangeShipInPrepareFormation();
        if (SelectShipNum != null)
        {
            SelectShipNum.CloseAllTwoPanel();
        }
    }
    /// <summary>
    /// Expects a centred list item and does not check for null. When the formation's own carrier is
    /// centred, send mode marches through the parent window or this panel, and other modes close
    /// the window. When another carrier is centred, the carrier change is attempted.
    /// </summary>
    public void IfSendArmy()
    {
        if (CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index == FormationACIndex)
        {
            if (SendArmy)
            {
                if (SendFormationUI != null)
                {
                    SendFormationUI.OnMarchGo();
                }
                else
                {
                    OnMarchGo();
                    Game.C2CGuide();
                }
            }
            else
            {
                CloseUIWindow();
            }
        }
        else
        {
            ChangeAC();
        }
    }
    /// <summary>
    /// The checks run in order and the first match wins. The empty entry either detaches the
    /// carrier after confirmation, or is refused for the alert formation. Carriers in state 4 or 5
    /// are refused. A carrier of the alert formation cannot move to a carrier-less formation. Busy
    /// or state-3 carriers from elsewhere need one or two confirmations. Anything left is sent
    /// directly.
    /// </summary>
    void ChangeAC()
    {
        DockChooseACList ClickChild = CenterOnChild.centeredObject.GetComponent<DockChooseACList>();
        if (ClickChild.Index == 0)//选择“无航母”
        {
            if (FprmationInfo.formationId != Game.DockMgr.AlertFormationID)//不是警戒队列
            {
                MessageCase MC = new MessageCase();
                MC.Show(ExlDataMgr.GetText(2163), WorldUIMain.Instance.CenterCityUI, WillHaveNoAC, null);
            }
            else
            {
                if (DockUI.IsFristPeaceTime)
                {
                    MessageTotalMgr.Instance.PushMessage(-127009, false);
                }
                else
                { 
                    MessageTotalMgr.Instance.PushMessage(-120016, false);
                }
            }
            return;
        }

        if (ClickChild.ThsiAC.state == 4 || ClickChild.ThsiAC.state == 5)//在被调空群中
        {
            MessageTotalMgr.Instance.PushMessage(-120018, false);
            return;
        }


        if (ClickChild.ThsiAC.formationId == Game.DockMgr.AlertFormationID)
        {
            if (FprmationInfo.formationId != Game.DockMgr.AlertFormationID && ThsiAC == null)
            {
                MessageTotalMgr.Instance.PushMessage(-120017, false);
                return;
            }
        }
        if (ClickChild.ThsiAC.state != 0 && ClickChild.ThsiAC.state != 3 && FprmationInfo.formationId != ClickChild.ThsiAC.formationId && ThsiAC == null)
        {
            MessageCase AgainMC = new MessageCase();
            AgainMC.Show(ExlDataMgr.GetText(2164), WorldUIMain.Instance.CenterCityUI, ChangeCV);
            return;
        }
        if (ClickChild.ThsiAC.state == 3 && FprmationInfo.formationId != ClickChild.ThsiAC.formationId && ClickChild.ThsiAC.formationId == 0)
        {
            MessageCase AgainMC = new MessageCase();
            AgainMC.Show(ExlDataMgr.GetText(2165), WorldUIMain.Instance.CenterCityUI, ChangeCV);
            return;
        }
        // A state-3 carrier already bound to another formation goes through two dialogs, 2164 and
        // then 2165 from RepairAC, before the change is sent.
        if (ClickChild.ThsiAC.state == 3 && FprmationInfo.formationId != ClickChild.ThsiAC.formationId && ClickChild.ThsiAC.formationId != 0)
        {
            MessageCase AgainMC = new MessageCase();
            AgainMC.Show(ExlDataMgr.GetText(2164), WorldUIMain.Instance.CenterCityUI, RepairAC);
            return;
        }
        GameSendMsg.C2SForMationAircraftCarrier(FormationID, CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThsiAC.produceId);
    }
    void RepairAC(System.Object obj)
    {
        MessageCase MC = new MessageCase();
        MC.Show(ExlDataMgr.GetText(2165), WorldUIMain.Instance.CenterCityUI, ChangeCV);
    }
    /// <summary>
    /// Reads whichever carrier is centred when the dialog is confirmed, not the one centred when it
    /// opened.
    /// </summary>
    void ChangeCV(System.Object obj)
    {
        GameSendMsg.C2SForMationAircraftCarrier(FormationID, CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThsiAC.produceId);
    }
    /// <summary>
    /// Sends -1 as the carrier id to detach the carrier.
    /// </summary>
    void WillHaveNoAC(System.Object obj)
    {
        GameSendMsg.C2SForMationAircraftCarrier(FormationID, -1);
    }
    /// <summary>
    /// Only grids with a pending edit are sent, in ascending grid order 1..9. With no edits the
    /// list sent is empty.
    /// </summary>
    public void ChangeShipInPrepareFormation()
    {
        List<C2SFormationWarshipArrange> list = new List<C2SFormationWarshipArrange>();
        for (int i = 1; i <= 9; i++)
        {
            if (ShipList.ContainsKey(i))
            {
                C2SFormationWarshipArrange c = new C2SFormationWarshipArrange();
                c.gridId = i;
                c.warshipId = ShipList[i].id;
                c.num = ShipList[i].count;
                list.Add(c);
            }
        }
        GameSendMsg.C2SForMationWarShip(FormationID, list);
    }
    /// <summary>
    /// When both this formation and the alert formation have ships and they differ on a shared
    /// grid, the player must confirm, with wording that depends on whether reinforcements exist.
    /// With no difference the change is sent at once. If either formation or its ship data is
    /// missing, confirmation is always asked.
    /// </summary>
    public void ClickState()
    {
        S2CWarShipFormation AlFormation = null;
        S2CWarShipFormation ThisFormation = null;
        foreach (var item in Game.DockMgr.WarShipFormation)
        {
            if (item.formationId == Game.DockMgr.AlertFormationID)
            {
                AlFormation = item;
            }
            if (FprmationInfo != null && item.formationId == FprmationInfo.formationId)
            {
                ThisFormation = item;
            }
        }
        if (AlFormation != null && ThisFormation != null && AlFormation.ship != null && ThisFormation.ship != null)
        {
            foreach (var item in AlFormation.ship)
            {
                foreach (var ThisItem in ThisFormation.ship)
                {
                    if (item.gridId == ThisItem.gridId && item.warShipId != ThisItem.warShipId)
                    {
                        if (Game.DockMgr.GetAllReinforcesArmy(0) > 0)
                        {
                            MessageCase MC = new MessageCase();
                            MC.Show(ExlDataMgr.GetText(2149), WorldUIMain.Instance.CenterCityUI, ChangeState);
                            return;
                        }
                        else
                        {
                            MessageCase MC = new MessageCase();
                            MC.Show(ExlDataMgr.GetText(2150), WorldUIMain.Instance.CenterCityUI, ChangeState);
                            return;
                        }
                    }
                }
            }
            GameSendMsg.C2SChangFormationState(FormationID);
        }
        else
        {
            if (Game.DockMgr.GetAllReinforcesArmy(0) > 0)
            {
                MessageCase MC = new MessageCase();
                MC.Show(ExlDataMgr.GetText(2149), WorldUIMain.Instance.CenterCityUI, ChangeState);
                return;
            }
            else
            {
                MessageCase MC = new MessageCase();
                MC.Show(ExlDataMgr.GetText(2150), WorldUIMain.Instance.CenterCityUI, ChangeState);
                return;
            }
        }
    }
    void ChangeState(System.Object obj)
    {
        GameSendMsg.C2SChangFormationState(FormationID);
    }
    /// <summary>
    /// DockMgr writes the state text into StateLabel, then capacity is recomputed, because it
    /// depends on State.
    /// </summary>
    void SetState()
    {
        Game.DockMgr.GetState(State, FormationID, StateLabel);
        SetNumAll();
    }
    /// <summary>
    /// Capacity is (command value for the level + flat buffs) * (10000 + percent buffs) / 10000 *
    /// 6, all in integer math. A flat 100 with 2000 in percents gives 100 * 12000 / 10000 = 120,
    /// then 720. State 0 or no carrier gives 0.
    /// </summary>
    void SetNumAll()
    {
        if (State == 0 || ThsiAC == null)
        {
            All = 0;
        }
        else
        {
            All = (ExlField_CVData.GetCommandRealValue(ThsiAC.infoId, ThsiAC.level) + ExlField_CVData.GetAddBuffer(ThsiAC.infoId, 119) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(119)) * (10000 + ExlField_CVData.GetAddBuffer(ThsiAC.infoId, 54) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(54)) / 10000 * 6;
        }
    }
    /// <summary>
    /// Also refreshes capacity and the Auto button, and clears HaveReliefTroops before deciding it
    /// again. Counted ships are the pending edits on grids 4..9 plus the server ships on grids
    /// without an edit, and the count turns red while below capacity.
    /// </summary>
    void SetFormationNumColor()
    {
        HaveReliefTroops = false;
        SetNumAll();
        SetAutoBtn();
        if (State == 0)
        {
            FormationNum.text = "[CEE9FF]0" + "/" + "0";
            return;
        }
        if (ThsiAC == null)
        {
            FormationNum.text = "[CEE9FF]0" + "/" + "0";
            return;
        }
        int Num = 0;
        for (int i = 4; i <= 9; i++)
        {
            if (ShipList.ContainsKey(i))
            {
                Num = Num + ShipList[i].count;
            }
        }
        if (FprmationInfo != null && FprmationInfo.ship != null)
        {
            foreach (var item in FprmationInfo.ship)
            {
                if (!ShipList.ContainsKey(item.gridId))
                {
                    Num = Num + item.num;
                }
            }
        }

        int capacity = Game.DockMgr.GetRallyCapacity(ThsiAC);
        string FormationString = string.Empty;
        string NumString = string.Empty;
        if (Num < All)
        {
            FormationString = Red + Num + "[-]";
            NumString = "[CEE9FF]" + All + "[-]";
        }
        else
        {
            FormationString = "[CEE9FF]" + Num + "[-]";
            NumString = "[CEE9FF]" + All + "[-]";
        }
        FormationNumTip = NumTip1;

        // The alert formation adds the prepared ships and boost 46 * 6 to capacity, outside states
        // 4 and 5 and outside the peace period. In state 5 it adds the support army and the rally
        // capacity instead. Reinforcements are appended unless the state is 5. Each case picks the
        // matching tip text.
        if (FormationID == Game.DockMgr.AlertFormationID)
        {
            if (State != 4 && State != 5)//被调中
            {
                if (!DockUI.IsFristPeaceTime)
                {
                    FormationString = FormationString + Green + "+" + Game.DockMgr.GetAllPrepare(0) + "[-]";
                    NumString = NumString + Green + "+" + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(46) * 6 + "[-]";
                    FormationNumTip = NumTip2;
                }
            }
            else
            {

                if (Game.DockMgr.AllSupportArmy(FormationID) > 0 && State == 5)
                {
                    FormationString = FormationString + BlueText + "+" + Game.DockMgr.AllSupportArmy(FormationID) + "[-]";
                    NumString = NumString + BlueText + "+" + capacity + "[-]";
                    FormationNumTip = NumTip5;
                }
            }
            if (Game.DockMgr.GetAllReinforcesArmy(0) > 0)//增援部队以及加成
            {
                if (State != 5)//全出去的不显示增援部队
                {
                    HaveReliefTroops = true;
                    FormationString = FormationString + BlueText + "+" + Game.DockMgr.GetAllReinforcesArmy(0) + "[-]";
                    NumString = NumString + BlueText + "+" + Game.DockMgr.GetReinforceALlNum(ThsiAC) + "[-]";
                    if ((State != 4 && State != 5) && !DockUI.IsFristPeaceTime)//被调中
                    {
                        FormationNumTip = NumTip3;
                    }
                    else
                    {
                        FormationNumTip = NumTip4;
                    }
                }
            }
        }
        else
        {
            if (Game.DockMgr.AllSupportArmy(FormationID) > 0 && State == 5)//全出去的加上
            {
                FormationString = FormationString + BlueText + "+" + Game.DockMgr.AllSupportArmy(FormationID) + "[-]";
                NumString = NumString + BlueText + "+" + capacity + "[-]";
                FormationNumTip = NumTip5;
            }
        }

        FormationNum.text = FormationString + "/" + NumString;
        SetOkBtnText();
    }
    /// <summary>
    /// Runs whenever the scroll list finishes centring an item, so the arrows, Auto and OK follow
    /// the new selection.
    /// </summary>
    public void InitCurrentAC()
    {
        InitLeftRightBtns();
        SetAutoBtn();
        SetOkBtnText();
    }
    /// <summary>
    /// Picks the OK label from the centred item: the empty entry while the formation has a carrier,
    /// the formation's own carrier (send or save text), or another carrier (change text). Enabling
    /// is left to SetBtn.
    /// </summary>
    void SetOkBtnText()
    {
        if (CenterOnChild.centeredObject != null)
        {
            if (CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index == 0 && FormationACIndex != 0)
            {
                OkBtnLabel.text = ExlDataMgr.GetText(2161);
                SetBtn();
                return;
            }
            if (CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index == FormationACIndex)
            {
                if (SendArmy)
                {
                    OkBtnLabel.text = ExlDataMgr.GetText(2143);
                }
                else
                {
                    OkBtnLabel.text = ExlDataMgr.GetText(17);
                }
            }
            else
            {
                OkBtnLabel.text = ExlDataMgr.GetText(2129);
            }
        }
        SetBtn();

    }
    /// <summary>
    /// True when the centred carrier is not the formation's own. It assumes an item is centred.
    /// </summary>
    public bool ChangeCV()
    {
        if (CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index == FormationACIndex)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// With more than one item, the centred index decides the arrows; it defaults to 1 when nothing
    /// is centred. The first item hides Left, the last hides Right, and a single item hides both.
    /// </summary>
    void InitLeftRightBtns()
    {
        if (Children.Count > 1)
        {
            int i = 1;
            if (CenterOnChild.centeredObject != null)
            {
                i = CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index;
            }
            if (i == 0)
            {
                LeftBtn.SetActive(false);
                RightBtn.SetActive(true);
            }
            else if (i == Children.Count - 1)
            {
                LeftBtn.SetActive(true);
                RightBtn.SetActive(false);
            }
            else
            {
                LeftBtn.SetActive(true);
                RightBtn.SetActive(true);
            }
        }
        else
        {
            LeftBtn.SetActive(false);
            RightBtn.SetActive(false);
        }
    }
    /// <summary>
    /// Moves one item left, or two when the next key is missing. GetIndex returns -100 with nothing
    /// centred, so neither key exists and nothing moves.
    /// </summary>
    public void ClickLeft()
    {
        int i = GetIndex();
        if (Children.ContainsKey(i - 1))
        {
            CenterOnChild.CenterOn(Children[i - 1].transform);
        }
        else if (Children.ContainsKey(i - 2))
        {
            CenterOnChild.CenterOn(Children[i - 2].transform);
        }

    }
    public void ClickRight()
    {
        int i = GetIndex();

        if (Children.ContainsKey(i + 1))
        {
            CenterOnChild.CenterOn(Children[i + 1].transform);
        }
        else if (Children.ContainsKey(i + 2))
        {
            CenterOnChild.CenterOn(Children[i + 2].transform);
        }
    }
    /// <summary>
    /// Called through Invoke after the list is built. It centres the formation's own carrier only
    /// when that item exists and is not already centred.
    /// </summary>
    void InitPosition()
    {
        if (Children.ContainsKey(FormationACIndex))
        {
            if (CenterOnChild.centeredObject == null || (CenterOnChild.centeredObject != null && CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index != FormationACIndex))
            {
                CenterOnChild.CenterOn(Children[FormationACIndex].transform);
            }
        }
    }
    /// <summary>
    /// Scans keys 0..childCount inclusive, returning the key whose object is centred, else -100.
    /// </summary>
    int GetIndex()
    {
        for (int i = 0; i <= ACPartent.transform.childCount; i++)
        {
            if (Children.ContainsKey(i))
            {
                if (Children[i] == CenterOnChild.centeredObject)
                {
                    return i;
                }
            }
        }
        return -100;
    }
    /// <summary>
    /// In send mode OK requires a loaded formation and a usable carrier. With nothing centred,
    /// ThsiAC must be non-null and not in state 0 or 3. With an item centred, the centred carrier
    /// must exist, must not be in state 3, 4 or 5, and must not be the own carrier of a state-3
    /// formation. In other modes this only acts when the formation state is 0 and an item is
    /// centred.
    /// </summary>
    void SetBtn()
    {
        if (SendArmy)
        {
            if (CenterOnChild.centeredObject == null)
            {
                if (FprmationInfo == null || ThsiAC.state == 0 || ThsiAC.state == 3)
                {
                    OkBtn.isEnabled = false;
                    OkBtnLabel.color = Color.gray;
                }
                else
                {
                    OkBtn.isEnabled = true;
                    OkBtnLabel.color = Color.white;
                }
            }
            else
            {
                if (FprmationInfo == null || (FprmationInfo != null && FprmationInfo.state == 3 && CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index == FormationACIndex))
                {
                    OkBtn.isEnabled = false;
                    OkBtnLabel.color = Color.gray;
                }
                else if (CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThsiAC == null || CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThsiAC.state == 3 || CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThsiAC.state == 4 || CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThsiAC.state == 5)
                {
                    OkBtn.isEnabled = false;
                    OkBtnLabel.color = Color.gray;
                }
                else
                {
                    OkBtn.isEnabled = true;
                    OkBtnLabel.color = Color.white;
                }
            }
        }
        else
        {
            if (FprmationInfo.state == 0 && CenterOnChild.centeredObject != null)
            {
                if (CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThsiAC != null && CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThsiAC.state != 4 && CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThsiAC.state != 5)
                {
                    OkBtn.isEnabled = true;
                    OkBtnLabel.color = Color.white;
                }
                else
                {
                    OkBtn.isEnabled = false;
                    OkBtnLabel.color = Color.gray;
                }
            }
        }
    }
    /// <summary>
    /// Load is (flat carrier load + buffs + the load of the formation's ships) * (10000 + percent
    /// adds) / 10000, computed in double. A flat 1000 with 5000 in percents shows 1,500. It ends by
    /// refreshing the count display.
    /// </summary>
    void SetLoadNum()
    {
        if (ThsiAC == null)
        {
            LoadNum.text = 0 + " " + ExlDataMgr.GetText(4900);
            return;
        }
        ExlRow Info = ExlDataMgr.CVData.GetRowById(ThsiAC.infoId);
        if (Info != null)
        {
            LoadNum.text = GameCoinUtil.ToQianFenHaoString((long)((ExlField_CVData.GetLoadRealValue(ThsiAC.infoId, ThsiAC.level) + ExlField_CVData.GetAddBuffer(ThsiAC.infoId, 115) + Game.CVMgr.GetCVSkillAdd(ThsiAC.produceId, 115) + ExlField_CVData.GetAddBuffer(ThsiAC.infoId, 105) + Game.CVMgr.GetCVSkillAdd(ThsiAC.produceId, 105) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(115) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(105) + GetShipLoad()) * ((double)((long)(10000 + ExlField_CVData.GetAddBuffer(ThsiAC.infoId, 215) + Game.CVMgr.GetCVSkillAdd(ThsiAC.produceId, 215) + ExlField_CVData.GetAddBuffer(ThsiAC.infoId, 205) + Game.CVMgr.GetCVSkillAdd(ThsiAC.produceId, 205)) + (long)Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(215) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(205)) / 10000d))) + " " + ExlDataMgr.GetText(4900);
            SetFormationNumColor();
        }
    }
    /// <summary>
    /// Sums count * per-ship load over the server formation's ships, so 20 ships of load 50 add
    /// 1000, and logs each term. Pending edits are not included.
    /// </summary>
    int GetShipLoad()
    {
        int Load = 0;
        if (FprmationInfo != null)
        {
            foreach (var item in FprmationInfo.ship)
            {
                Load = Load + item.num * ExlField_Ship.GetShipLoad(item.warShipId);
                GameDebug.Log(item.num + "*" + ExlField_Ship.GetShipLoad(item.warShipId) + "=" + item.num * ExlField_Ship.GetShipLoad(item.warShipId), "MyDebug=");
            }
        }
        return Load;
    }

    /// <summary>
    /// In state 0 no tip is shown. Otherwise it shows whichever tip SetFormationNumColor last
    /// chose.
    /// </summary>
    public void ClickFormationNumTip()
    {
        if (State == 0)
        {
            return;
        }
        DesTipMgr.OnenTip(ExlDataMgr.GetText(2151), FormationNumTip, this.gameObject, new Vector3(-50, 186, 0), true, false);
    }
    public void SendtoGuide()
    {
        Game.C2CGuide();
    }
    public void RelaseFormationNumTip()
    {
        DesTipMgr.CloseTip();
    }
}
