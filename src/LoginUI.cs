/*
 * Runs the login panel. It picks automatic SDK login or a manual device-code test panel from the
 * TestLogin setting, sends login requests, and reacts to server events for login done, IP and port
 * received, login failure and session created. After a login, it either enters a server directly
 * or shows the enter-game panel filled with the account and last server. Once a session exists, it
 * sends the game auth message. Four panels are swapped so that exactly one shows at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using GameMessage.Private;
using LuaInterface;
/// <summary>
/// Login UI.登陆UI
/// </summary>
/// 
public class LoginUI : MonoBehaviour
{
    public UIInput UserNameLabValue; //用户名
    public UIInput ServerLabValue;//服务器
    public UIInput UserNameValue;//登录时的用户名
    public UIInput PasswordValue;//登录时的密码
    public GameObject LoginSwitchRegisterUI;//切换登录界面
    public GameObject LoginEnterGameUI;//进入游戏界面
    public GameObject LoginSelectServerUI;//选择服务器界面    
    public UIInput DeviceTestValue;
    public UIInput IpPortInput;
    public GameObject EnterGameBtn;
    public GameObject EnterGameByInputBtn;
    public GameObject LoginDeviceTestUI;
    public LoginMain MainLogin;
    public UISprite BiaoshiSpr;
    bool isOnClickLogin;

    #region 登陆UI本地存取内容
    /// <summary>
    /// 标识设备类型（IOS：ios，Android：Android）
    /// </summary>
    public string PlayerDeviceType
    {
        get
        {
            // These values persist across runs in PlayerPrefs under fixed keys, and an unset key
            // reads back as an empty string.
            return UnityEngine.PlayerPrefs.GetString("DeviceType");
        }
        set
        {
            UnityEngine.PlayerPrefs.SetString("DeviceType", value);
        }
    }
    /// <summary>
    ///登录的账户
    /// </summary>
    public string PlayerPrefsUsername
    {
        get
        {
            return UnityEngine.PlayerPrefs.GetString("LoginUserName");
        }
        set
        {
            UnityEngine.PlayerPrefs.SetString("LoginUserName", value);
        }
    }
    /// <summary>
    /// 登录的密码
    /// </summary>
    public string PlayerPrefsPassWord
    {
        get
        {
            return UnityEngine.PlayerPrefs.GetString("LoginPassword");
        }
        set
        {
            UnityEngine.PlayerPrefs.SetString("LoginPassword", value);
        }
    }
    #endregion


    void OnEnable()
    {
        // Handlers added here are removed in OnDisable.
        Singleton<Game>.Instance.LoginGameLaterEvent += LoginGameLater;
        Singleton<Game>.Instance.GetIpPortLater += GetIpPortLater;
        Singleton<Game>.Instance.OnS2CLoginFailEvent += S2CLoginFail;
        Singleton<Game>.Instance.CreatSessionSuccess += SessionSuccess;
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.LoginGameLaterEvent -= LoginGameLater;
        Singleton<Game>.Instance.GetIpPortLater -= GetIpPortLater;
        Singleton<Game>.Instance.OnS2CLoginFailEvent -= S2CLoginFail;
        Singleton<Game>.Instance.CreatSessionSuccess -= SessionSuccess;
    }

    void Awake()
    {
        // Read again in InitState. A value of 0 hides the device-test panel, and any other value
        // shows it.
        TestLoginState = Singleton<GamePlayerConfig>.Instance.GetInteger("TestLogin");

        if (TestLoginState == 0)
        {
            LoginDeviceTestUI.SetActive(false);
        }
        else
        {
            LoginDeviceTestUI.SetActive(true);
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
        // A PlayerID saved by an earlier manual login prefills the device-code input.
        playerID = UnityEngine.PlayerPrefs.GetString("PlayerID");
        if (!(UnityEngine.PlayerPrefs.GetString("PlayerID") == null) && !(UnityEngine.PlayerPrefs.GetString("PlayerID") == string.Empty))
        {
            DeviceTestValue.value = UnityEngine.PlayerPrefs.GetString("PlayerID");
        }
    }

    int platform; //选择平台
    int TestLoginState; //测试登陆状态
    public string playerID;
    public void InitState()
    {
        TestLoginState = Singleton<GamePlayerConfig>.Instance.GetInteger("TestLogin");
        platform = Singleton<GamePlayerConfig>.Instance.GetInteger("Platform");
        // The device code comes from Unity's unique identifier. The type is always set to Android
        // and the token to empty, whatever the running platform.
        Singleton<Game>.Instance.devicecode = SystemInfo.deviceUniqueIdentifier;
        Singleton<Game>.Instance.deviceType = "Android";
        Singleton<Game>.Instance.deviceToken = string.Empty;

        if (TestLoginState == 0)
        {
            LoginDeviceTestUI.SetActive(false);
        }
        else
        {
            // A non-zero TestLogin shows the manual device-test panel instead.
            OnClickAutoLogin();
        }


    }

    /// <summary>
    /// 自动登录
    /// </summary>
    public void AutoLogin()
    {
        GameLogin_Auto();
    }

    /**机器码直接登陆*/
    private void GameLogin_Auto()
    {
        if (FunPlus_SDK.Instance != null)
        {
            // The loading overlay opens for 10 seconds only when the SDK instance exists, but
            // isOnClickLogin is set either way.
            LittleLoading.Open(10f);
            FunPlus_SDK.Instance.loginEX();
        }

        isOnClickLogin = true;
    }
    /**输入机器码登陆*/
    private void OnClickGameLogin_Input()
    {
        // An empty input falls back to SDK login. With a code, the first click saves it as
        // PlayerID and sends device-code login type 1. Later clicks reconnect to the local server,
        // and ClickAgainCallBack resends the version check instead.
        if (DeviceTestValue.value == string.Empty)
        {
            FunPlus_SDK.Instance.loginEX();
            LittleLoading.Open(10f);
            isOnClickLogin = true;
        }
        else
        {
            if (!isOnClickLogin)
            {
                isOnClickLogin = true;
                LittleLoading.Open(10f);
                UnityEngine.PlayerPrefs.SetString("PlayerID", DeviceTestValue.value);
                GameSendMsg.DeviceCodeGameLogin(1, DeviceTestValue.value);
            }
            else
            {
                LittleLoading.Open(10f);
                Game.ClientNetWork.SocketClose();
                Game.ClientNetWork.SocketConnect(GameIpConfig.LocalServerIp, GameIpConfig.LocalPort, ClickAgainCallBack);
            }

        }

    }
    System.Collections.IEnumerator Get(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("error is :" + www.error);
        }
        else
        {
            Debug.Log("request result :" + www.text);
        }
    }
    private void ClickAgainCallBack()
    {
        // Setting isClickAgain before the version check makes LoginMain.Login take its reconnect
        // branch and send the device-code login itself.
        MainLogin.isClickAgain = true;
        GameSendMsg.C2SCheckVersion(GamePlayerConfig.ClientVersion);
    }

    /**正常私人账户登陆*/

    private void OnClickSwitchRegisterGameBtn()
    {
        // Both fields must be non-empty, or a single-button message with text 2 is shown and
        // nothing is sent. The values are saved to PlayerPrefs and Game before the type 2 login
        // goes out.
        if (UserNameValue.value == string.Empty || PasswordValue.value == string.Empty)
        {
            MessageCase mc = new MessageCase();
            mc.ShowSingleBtn(ExlDataMgr.GetText(2), null);
        }
        else
        {
            PlayerPrefsUsername = UserNameValue.value;
            PlayerPrefsPassWord = PasswordValue.value;
            Singleton<Game>.Instance.RoleName = PlayerPrefsUsername;
            Singleton<Game>.Instance.Rolepwd = PlayerPrefsPassWord;
            GameSendMsg.DeviceCodeGameLogin(2, Singleton<Game>.Instance.RoleName, Singleton<Game>.Instance.Rolepwd);
        }

    }
    void S2CLoginFail()
    {
        // A failed login returns to the switch/register panel.
        OnClickSwitchBtn();
    }
    /**登陆完成之后*/
    private void LoginGameLater()
    {
        Debug.Log("LoginGameLater   Game.Instance.IsBind=====" + Singleton<Game>.Instance.IsBind);
        LittleLoading.Close();
        // A pending server switch takes priority over every other branch.
        if (Singleton<Game>.Instance.IsOnClickSwtichServer)
        {
            GameSendMsg.SendEnterServerId(Singleton<Game>.Instance.SwitchServerId);
        }
        else
        {
            if (Singleton<Game>.Instance.IsBind == 0)//FP login
            {
                // With no role list, nothing is sent. Otherwise the value stored for the last
                // server is sent when such an entry exists, and the server id itself when not. For
                // example, an entry {3: 1001} with last server 3 sends 1001.
                if (Singleton<Game>.Instance.HavaRoleId == null || Singleton<Game>.Instance.HavaRoleId.Count == 0)
                {
                }
                else
                {

                    foreach (KeyValuePair<int, long> _item in Singleton<Game>.Instance.HavaRoleId)
                    {
                        if (_item.Key == Singleton<Game>.Instance.LastLoginServerId)
                        {
                            GameSendMsg.SendEnterServerId(_item.Value);
                            return;
                        }
                    }

                    GameSendMsg.SendEnterServerId(Singleton<Game>.Instance.LastLoginServerId);
                }
            }
            else//本地登陆
            {
                OnClickSwitchEnterBtn();
                UserNameLabValue.value = Singleton<Game>.Instance.User_Account;
                // Every matching server overwrites the name, so among duplicate ids the last one
                // in the list wins.
                foreach (net_pb.PBServerInfo item in Singleton<Game>.Instance.ServerList)
                {
                    if (item.server_id == Singleton<Game>.Instance.LastLoginServerId)
                    {
                        ServerLabValue.value = item.server_name;
                    }
                }

            }
        }
    }

    /**拿到IP和端口*/
    private void GetIpPortLater()
    {
        DeviceTestValue.gameObject.SetActive(false);
        EnterGameBtn.gameObject.SetActive(false);
        // TestLogin 0 connects straight to the login server with no callback. Otherwise the
        // address is shown as editable "ip;port" text for OnClickEnterGameServerByInputIP.
        if (TestLoginState == 0)
        {
            Game.ClientNetWork.SocketClose();
            Game.ClientNetWork.SocketConnect(GameIpConfig.LoginServerIp, GameIpConfig.LoginServerPort, null);
        }
        else
        {
            IpPortInput.gameObject.SetActive(true);
            EnterGameByInputBtn.gameObject.SetActive(true);
            IpPortInput.value = GameIpConfig.LoginServerIp + ";" + GameIpConfig.LoginServerPort;
        }
    }
    /// <summary>
    /// 手动输入IP
    /// </summary>
    private void OnClickEnterGameServerByInputIP()
    {
        // The input needs exactly one ';'; for example, "host;9000" connects to host on port 9000.
        // Other shapes are ignored, and ushort.Parse throws on a port that is not a number from 0
        // to 65535.
        string[] strs = IpPortInput.value.Split(';');
        if (strs.Length == 2)
        {
            Game.ClientNetWork.SocketClose();
            Game.ClientNetWork.SocketConnect(strs[0], ushort.Parse(strs[1]), null);
        }
    }
    /**IP连接成功之后*/
    private void SessionSuccess()
    {
        GameDebug.Log("@@@@@@@@@@@@@@@@@@@@@@@@----SessionSuccess", "MyDebug=");
        // The switch flag is cleared so a later LoginGameLater does not repeat the server switch.
        // The auth message sits between log posts 13 and 14.
        Singleton<Game>.Instance.IsOnClickSwtichServer = false;
        if (GameFps.GetInstance() != null)
        {
            GameFps.GetInstance().logPost(13);
        }
        GameSendMsg.LoginGameAuth_bw();
        if (GameFps.GetInstance() != null)
        {
            GameFps.GetInstance().logPost(14);
        }

    }
    /**点击进入游戏*/
    public void OnClickEnterGame()
    {
        // Enters the last-login server id. SelectServerUI calls this after storing the chosen
        // _ServerID.
        LittleLoading.Open(10f);
        GameSendMsg.SendEnterServerId(Singleton<Game>.Instance.LastLoginServerId);
    }
    /**点击登陆页面切换按钮*/
    public void OnClickSwitchBtn()
    {
        // Each of these four methods activates exactly one of the four panels and hides the rest.
        LoginEnterGameUI.SetActive(false);
        LoginSelectServerUI.SetActive(false);
        LoginSwitchRegisterUI.SetActive(true);
        LoginDeviceTestUI.SetActive(false);
    }
    /**点击登陆页面切换服务器按钮*/
    public void OnclickSwitchServerBtn()
    {
        LoginEnterGameUI.SetActive(false);
        LoginSwitchRegisterUI.SetActive(false);
        LoginSelectServerUI.SetActive(true);
        LoginDeviceTestUI.SetActive(false);
    }
    /**点击切回进入游戏UI*/
    public void OnClickSwitchEnterBtn()
    {
        LoginEnterGameUI.SetActive(true);
        LoginSwitchRegisterUI.SetActive(false);
        LoginSelectServerUI.SetActive(false);
        LoginDeviceTestUI.SetActive(false);
    }
    /**自动登陆UI*/
    public void OnClickAutoLogin()
    {
        LoginEnterGameUI.SetActive(false);
        LoginSwitchRegisterUI.SetActive(false);
        LoginSelectServerUI.SetActive(false);
        LoginDeviceTestUI.SetActive(true);
        // The auto-login panel starts with the device-code input and its button. The IP input
        // stays hidden until GetIpPortLater swaps them.
        EnterGameBtn.gameObject.SetActive(true);
        EnterGameByInputBtn.gameObject.SetActive(false);
        DeviceTestValue.gameObject.SetActive(true);
        IpPortInput.gameObject.SetActive(false);

    }

}
