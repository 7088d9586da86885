using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// The client's state and its managers. Messages from the server are handled once a frame in
/// Update, on the frame thread: each answer stores its data and raises the event that the screens
/// subscribe to.
/// </summary>
public class Game : Singleton<Game>
{
    public delegate void OnGamePing();
    public delegate void OnReLoginAfterUpdate();
    public delegate void OnItemBuySuccess(int itemId);
    public delegate void OnS2CItemUpdate(int itemId);
    public delegate void OnRoleDataUpdate();
    public delegate void OnS2CCVInfoUpdate(S2CAirCraftCarrier info);
    public delegate void S2CWoundDelegate();

    public static ClientNetWork ClientNetWork = new ClientNetWork();
    public static AndroidBackBtnMgr AndroidBackBtnMgr;
    public static CheckVersionMgr CheckVersionMgr;
    public static CityMgr CityMgr;
    public static MyMarchListMgr MyMarchListMgr;
    public static QuestMgr QuestMgr;
    public static AlliancesMgr AlliancesMgr;
    public static CVMgr CVMgr;
    public static DockMgr DockMgr;
    public static HospitalMgr HospitalMgr;
    public static ItemsMgr ItemsMgr;
    public static LocalResMgr LocalResMgr;
    public static PirateMgr PirateMgr;
    public static QueTimeMgr QueTimeMgr;
    public static RoleBoostsBufferMgr RoleBoostsBufferMgr;
    public static RoleBoostsMgr RoleBoostsMgr;

    /// <summary>
    /// The last fight that the server sent; the battle scene plays it and shows its result.
    /// </summary>
    public static S2CFightResult S2CFightResult;

    /// <summary>
    /// Server time in milliseconds, moved on by the frame time between two server answers.
    /// </summary>
    private static double serverTimeMs;

    #region events
    /// <summary>Raised when the login answer brings the server list.</summary>
    public Action CheckGetLaterEvent;
    /// <summary>Raised when the server accepts the client version.</summary>
    public Action GetServerVersionEvent;
    /// <summary>Raised when the update check finds nothing more to download.</summary>
    public Action CheckVersionOverEvent;
    /// <summary>Progress of the data load: fraction done and a translation key (or empty).</summary>
    public Action<float, string> SetProgressEvent;
    public Action OnS2CEnterGameEvt;
    public Action ExlDataInitEndEvt;
    /// <summary>Raised after a successful login.</summary>
    public Action LoginGameLaterEvent;
    /// <summary>Raised when the login server hands out the game server's address.</summary>
    public Action GetIpPortLater;
    public Action OnS2CLoginFailEvent;
    /// <summary>Raised when a connection made without a callback (the game server's) is open.</summary>
    public Action CreatSessionSuccess;
    public OnGamePing GamePing;
    public OnReLoginAfterUpdate ReLoginAfterUpdateEvent;
    /// <summary>Raised with the item id when buying an item succeeded.</summary>
    public OnItemBuySuccess ItemBuySuccess;
    /// <summary>Raised with the item id for each item whose count the server changed.</summary>
    public OnS2CItemUpdate ItemUpdate;
    /// <summary>Raised when the server changed entries of RoleData.</summary>
    public OnRoleDataUpdate RoleDataUpdateTo;
    /// <summary>Raised with the carrier whose data changed.</summary>
    public OnS2CCVInfoUpdate S2CCVInfoUpdateEvent;
    /// <summary>Raised when the world tiles around the viewed area arrive.</summary>
    public Action<S2CRsses> S2CWorldLandResDataEvt;
    /// <summary>Raised with the player's wonder score: key the BermudaAward row, value the points.</summary>
    public Action<PBIntKeyValue> S2CWONDER_SEE_SCORE_Event;
    /// <summary>Raised when the alliance's emblem was changed.</summary>
    public Action AllianceChangeSymbolSuccess;
    /// <summary>Raised when a screen reached a point where the freshman guide may go on.</summary>
    public Action Guide;
    /// <summary>Raised when the wounded ships changed (Game.HospitalMgr).</summary>
    public S2CWoundDelegate S2CWoundEvt;
    /// <summary>Raised when the top rankers arrived (Game.RankingMgr).</summary>
    public Action OnS2CRankingEvt;
    /// <summary>Raised when the rankers of one statistic arrived.</summary>
    public Action OnS2CRankingDetailEvt;
    /// <summary>Raised when the player's own places arrived.</summary>
    public Action OnS2CUserRankingEvt;
    /// <summary>Raised when the pay bundles arrived.</summary>
    public Action OnPayRewardEvt;
    /// <summary>Raised when the monthly cards that can be bought changed.</summary>
    public Action OnS2CMonthRewardEvt;
    #endregion

    #region role state
    /// <summary>The player's role; null until the server sends it.</summary>
    public S2CRoleInfo ClientRoleInfo;
    /// <summary>The player's counters and switches by type (32 the total power, 208 a push switch ...).</summary>
    public Dictionary<int, long> RoleData = new Dictionary<int, long>();
    /// <summary>Days since the server opened.</summary>
    public int GameStartDays;
    /// <summary>4 after the connection to the server was lost.</summary>
    public int SocketState;
    public bool IsCityScene;
    /// <summary>Whether tips about the player's battles show.</summary>
    public bool IsShowBattaleTip;
    #endregion

    #region login state
    public bool CheckSocketServerIp;
    public bool EnterGameState;
    public bool _EnterGamed;
    public bool IsOnClickSwtichServer;
    public int SwitchServerId;
    /// <summary>0: a device account that is not bound; otherwise a bound or own account.</summary>
    public int IsBind;
    public int LastLoginServerId;
    /// <summary>Server id to role id, for the servers where the account has a role.</summary>
    public Dictionary<int, long> HavaRoleId = new Dictionary<int, long>();
    public List<PBServerInfo> ServerList = new List<PBServerInfo>();
    public string User_Account = string.Empty;
    public string RoleName = string.Empty;
    public string Rolepwd = string.Empty;
    public string devicecode = string.Empty;
    public string deviceType = string.Empty;
    public string deviceToken = string.Empty;
    public long RoleId;
    public string PlayerName = string.Empty;

    /// <summary>
    /// The server picked in the list is the one that entering the game goes to.
    /// </summary>
    public int _ServerID
    {
        get { return LastLoginServerId; }
        set { LastLoginServerId = value; }
    }
    #endregion

    public static long GetServerTimeSeconds()
    {
        return (long)serverTimeMs;
    }

    public static void UpdateLocalServerTime(float deltaTime)
    {
        serverTimeMs += deltaTime * 1000.0;
    }

    /// <summary>
    /// Shows an error text in a message box with one button.
    /// </summary>
    public static void S2CErrorBox(string text)
    {
        new MessageCase().ShowSingleBtn(text, null);
    }

    /// <summary>
    /// A screen reached a point where the freshman guide may go on: raises Guide.
    /// </summary>
    public static void C2CGuide()
    {
        if (Instance.Guide != null)
        {
            Instance.Guide();
        }
    }

    public static void MonitorS2CWound()
    {
        if (Instance.S2CWoundEvt != null)
        {
            Instance.S2CWoundEvt();
        }
    }

    public static void OnS2CRankings()
    {
        if (Instance.OnS2CRankingEvt != null)
        {
            Instance.OnS2CRankingEvt();
        }
    }

    public static void OnS2CRankingDetail()
    {
        if (Instance.OnS2CRankingDetailEvt != null)
        {
            Instance.OnS2CRankingDetailEvt();
        }
    }

    public static void OnS2CUserRanking()
    {
        if (Instance.OnS2CUserRankingEvt != null)
        {
            Instance.OnS2CUserRankingEvt();
        }
    }

    public static void S2COnPayReward()
    {
        if (Instance.OnPayRewardEvt != null)
        {
            Instance.OnPayRewardEvt();
        }
    }

    public static void S2CMonthReward()
    {
        if (Instance.OnS2CMonthRewardEvt != null)
        {
            Instance.OnS2CMonthRewardEvt();
        }
    }

    /// <summary>
    /// The player's total power (RoleData 32); 0 before the server sent it.
    /// </summary>
    public long GetTotalPower()
    {
        long power;
        RoleData.TryGetValue(32, out power);
        return power;
    }

    /// <summary>
    /// Shows a tab button as selected (mode 0) or not (mode 1): its labels turn white or dim
    /// brown, and the count background and resource icon beside it, when given, bright or grey.
    /// </summary>
    public void ChangResItemRadioButton(int mode, GameObject button, UISprite numBg, UISprite resSpr)
    {
        Color labelColor = mode == 0 ? Color.white : new Color(144 / 255f, 122 / 255f, 71 / 255f);
        Color spriteColor = mode == 0 ? Color.white : Color.gray;
        foreach (UILabel label in button.GetComponentsInChildren<UILabel>(true))
        {
            label.color = labelColor;
        }
        if (numBg != null)
        {
            numBg.color = spriteColor;
        }
        if (resSpr != null)
        {
            resSpr.color = spriteColor;
        }
    }

    public void InitGameClient()
    {
        ClientNetWork.DefaultConnected = () =>
        {
            if (CreatSessionSuccess != null)
            {
                CreatSessionSuccess();
            }
        };
        FunPlus_SDK.OnLoginSuccess = userId => GameSendMsg.DeviceCodeGameLogin(1, userId);
    }

    public void InitBaseData()
    {
        ExlDataMgr.GetDataByName("Text");
    }

    public void InitBaseGame_bw()
    {
        AndroidBackBtnMgr = new AndroidBackBtnMgr();
        CheckVersionMgr = new CheckVersionMgr();
    }

    /// <summary>
    /// Makes the managers of one game session; called every frame while connecting, so it only
    /// makes what is missing.
    /// </summary>
    public void InitGame_bw()
    {
        if (QuestMgr == null)
        {
            QuestMgr = new QuestMgr();
            CityMgr = new CityMgr();
            MyMarchListMgr = new MyMarchListMgr();
            AlliancesMgr = new AlliancesMgr();
            CVMgr = new CVMgr();
            DockMgr = new DockMgr();
            HospitalMgr = new HospitalMgr();
            ItemsMgr = new ItemsMgr();
            LocalResMgr = new LocalResMgr();
            PirateMgr = new PirateMgr();
            QueTimeMgr = new QueTimeMgr();
            RoleBoostsBufferMgr = new RoleBoostsBufferMgr();
            RoleBoostsMgr = new RoleBoostsMgr();
        }
    }

    public void ClearLocalData_bw()
    {
        QuestMgr = null;
        CityMgr = null;
        MyMarchListMgr = null;
        AlliancesMgr = null;
        CVMgr = null;
        DockMgr = null;
        HospitalMgr = null;
        ItemsMgr = null;
        LocalResMgr = null;
        PirateMgr = null;
        QueTimeMgr = null;
        RoleBoostsBufferMgr = null;
        RoleBoostsMgr = null;
        S2CFightResult = null;
        ClientRoleInfo = null;
        RoleData.Clear();
        ServerList.Clear();
        HavaRoleId.Clear();
        EnterGameState = false;
    }

    /// <summary>
    /// Loads every data table, reporting the progress, then raises ExlDataInitEndEvt.
    /// </summary>
    public void InitData_bw()
    {
        for (int i = 0; i < ExlDataMgr.TableNames.Length; i++)
        {
            ExlDataMgr.GetDataByName(ExlDataMgr.TableNames[i]);
            if (SetProgressEvent != null)
            {
                SetProgressEvent((i + 1f) / ExlDataMgr.TableNames.Length, string.Empty);
            }
        }
        if (ExlDataInitEndEvt != null)
        {
            ExlDataInitEndEvt();
        }
    }

    /// <summary>
    /// Asks the server for its time; the answer raises GamePing.
    /// </summary>
    public void GetServerTimes()
    {
        ClientNetWork.Send(new C2SServerTime());
    }

    public void Update()
    {
        ClientNetWork.Update(Handle);
        if (HospitalMgr != null)
        {
            HospitalMgr.Update();
        }
        if (LocalResMgr != null)
        {
            LocalResMgr.Update();
        }
    }

    private void Handle(object message)
    {
        if (message is S2CCheckVersion)
        {
            OnCheckVersion((S2CCheckVersion)message);
        }
        else if (message is S2CLogin)
        {
            OnLogin((S2CLogin)message);
        }
        else if (message is S2CEnterServer)
        {
            OnEnterServer((S2CEnterServer)message);
        }
        else if (message is S2CEnterGame)
        {
            OnEnterGame((S2CEnterGame)message);
        }
        else if (message is S2CServerTime)
        {
            serverTimeMs = ((S2CServerTime)message).server_time;
            if (GamePing != null)
            {
                GamePing();
            }
        }
        else if (message is S2CRoleInfo)
        {
            OnRoleInfo((S2CRoleInfo)message);
        }
        else if (message is S2CRoleData)
        {
            OnRoleData((S2CRoleData)message);
        }
        else if (message is S2CItemUpdate)
        {
            OnItemUpdate((S2CItemUpdate)message);
        }
        else if (message is S2CItemBuy)
        {
            LittleLoading.Close();
            if (ItemBuySuccess != null)
            {
                ItemBuySuccess(((S2CItemBuy)message).item_id);
            }
        }
        else if (message is S2CTroop)
        {
            if (HospitalMgr != null)
            {
                HospitalMgr.Init((S2CTroop)message);
            }
        }
        else if (message is S2CWonderSeeScore)
        {
            if (S2CWONDER_SEE_SCORE_Event != null)
            {
                S2CWONDER_SEE_SCORE_Event(((S2CWonderSeeScore)message).score);
            }
        }
        else if (message is net_pb.S2CFightResult)
        {
            S2CFightResult = (net_pb.S2CFightResult)message;
        }
    }

    /// <summary>
    /// A result other than 0 is the id of the text that the message box shows.
    /// </summary>
    private bool Failed(int result)
    {
        if (result == 0)
        {
            return false;
        }
        LittleLoading.Close();
        new MessageCase().ShowSingleBtn(ExlDataMgr.GetText(result), null);
        return true;
    }

    private void OnCheckVersion(S2CCheckVersion msg)
    {
        if (!Failed(msg.result) && GetServerVersionEvent != null)
        {
            GetServerVersionEvent();
        }
    }

    private void OnLogin(S2CLogin msg)
    {
        if (Failed(msg.result))
        {
            if (OnS2CLoginFailEvent != null)
            {
                OnS2CLoginFailEvent();
            }
            return;
        }
        IsBind = msg.is_bind;
        User_Account = msg.account;
        LastLoginServerId = msg.last_server_id;
        ServerList = msg.server_list;
        HavaRoleId.Clear();
        foreach (PBRoleServer role in msg.roles)
        {
            HavaRoleId[role.server_id] = role.role_id;
        }
        if (CheckGetLaterEvent != null)
        {
            CheckGetLaterEvent();
        }
        if (LoginGameLaterEvent != null)
        {
            LoginGameLaterEvent();
        }
    }

    private void OnEnterServer(S2CEnterServer msg)
    {
        if (Failed(msg.result))
        {
            return;
        }
        LastLoginServerId = msg.server_id;
        RoleId = msg.role_id;
        GameIpConfig.LoginServerIp = msg.ip;
        GameIpConfig.LoginServerPort = msg.port;
        PlayerPrefs.SetInt("RecentlyLandedServer", msg.server_id);
        if (GetIpPortLater != null)
        {
            GetIpPortLater();
        }
    }

    /// <summary>
    /// The player's role, sent on entering the game and whenever its amounts change.
    /// </summary>
    private void OnRoleInfo(S2CRoleInfo msg)
    {
        ClientRoleInfo = msg;
        // The amounts sent already hold what was produced locally, so the local estimate restarts.
        if (LocalResMgr != null)
        {
            LocalResMgr.OnStoneUpdate();
            LocalResMgr.OnWoodUpdate();
            LocalResMgr.OnSilverUpdate();
        }
    }

    private void OnRoleData(S2CRoleData msg)
    {
        foreach (PBRoleData data in msg.datas)
        {
            RoleData[data.type] = data.data;
        }
        if (RoleDataUpdateTo != null)
        {
            RoleDataUpdateTo();
        }
    }

    /// <summary>
    /// Stores the new counts, then raises ItemUpdate once for each item.
    /// </summary>
    private void OnItemUpdate(S2CItemUpdate msg)
    {
        LittleLoading.Close();
        if (ItemsMgr == null)
        {
            return;
        }
        ItemsMgr.UpdateItems(msg.items);
        foreach (PBItem item in msg.items)
        {
            if (ItemUpdate != null)
            {
                ItemUpdate(item.item_id);
            }
        }
    }

    private void OnEnterGame(S2CEnterGame msg)
    {
        if (Failed(msg.result))
        {
            return;
        }
        RoleId = msg.role_id;
        PlayerName = msg.role_name;
        serverTimeMs = msg.server_time;
        EnterGameState = true;
        _EnterGamed = true;
        if (OnS2CEnterGameEvt != null)
        {
            OnS2CEnterGameEvt();
        }
    }
}
