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

    public static ClientNetWork ClientNetWork = new ClientNetWork();
    public static AndroidBackBtnMgr AndroidBackBtnMgr;
    public static CheckVersionMgr CheckVersionMgr;
    public static CityMgr CityMgr;
    public static MyMarchListMgr MyMarchListMgr;
    public static QuestMgr QuestMgr;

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
        }
    }

    public void ClearLocalData_bw()
    {
        QuestMgr = null;
        CityMgr = null;
        MyMarchListMgr = null;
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
