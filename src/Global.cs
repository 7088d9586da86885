/*
 * Keeps one persistent object that boots the client, runs the per-frame game update and watches
 * whether the server is still answering. Start marks the object to survive scene loads and runs
 * BeginInitGame, which saves a language choice, initialises Game, texts and tips, and then sets
 * _Inited; Update does nothing until that flag is set. Once in game, Update runs a two-state ping
 * timer. GamePing, fired by Game's GamePing event, restarts the timer, and a socket connect error
 * pushes it straight to the timeout check. A timeout shows a single-button dialog whose OK clears
 * local data and reloads the Login scene.
 */
using System;
using System.Text;
using UnityEngine;

public class Global : MonoBehaviour
{
    public static bool Bi_data_Log = true;
    public static Global Instance
    {
        get {return _instance;}
    }

    #region Ping
    /// <summary>
    /// 最后轮访的时间
    /// </summary>
    private const float ACCEPT_TICKT_TIME = 18.0f;
    /// <summary>
    /// 发送ping的间隔
    /// </summary>
    private const float SEND_TICKT_TIME = 5.0f;
    /// <summary>
    /// 最多发送次数
    /// </summary>
    private const int COUNT_MAX = 1;
    [HideInInspector]
    public BundleDownLoadControl bundleDownLoadControl = null;
    /// <summary>
    /// When false, a timeout still resets currTime but shows no dialog and leaves PingState true,
    /// so the check repeats every ACCEPT_TICKT_TIME seconds.
    /// </summary>
    public bool SendPing = true;
    /// <summary>
    /// Gate for the ping timer; GamePing sets it and showing the disconnect dialog clears it, so
    /// the dialog appears once until the next GamePing.
    /// </summary>
    private bool PingState = false;
    /// <summary>
    /// Seconds spent in the current ping state; this start value of 23 is replaced by 0 when
    /// OnEnable calls GamePing.
    /// </summary>
    private float currTime = ACCEPT_TICKT_TIME+5;
    /// <summary>
    /// 1 waits SEND_TICKT_TIME and then sends a request, 2 waits ACCEPT_TICKT_TIME for a reset; any
    /// other value leaves the timer idle.
    /// </summary>
    private int state = 0;
    private int Count = 0;
    private int count;
    private bool isPausd = true;
    #endregion
    private float time = Game.GetServerTimeMs();

    private static Global _instance;

    private BundleConfig bundleConfig;
    private LocalBundleControl_bw localBundleControl_bw;

    private void Awake()
    {
        // Instance returns whichever Global ran Awake last.
        _instance = this;
    }

    private void OnEnable()
    {
        // Subscribes first, then calls GamePing directly so the timer starts in state 1 from zero
        // without waiting for the event.
        Singleton<Game>.Instance.GamePing += new Game.OnGamePing(GamePing);
        GamePing();
        Game.ClientNetWork._SocketNetWork.OnSocketDidConnectError += new SocketNetWork_bw.OnDidConnectError(OnDidConnectError);
        Singleton<Game>.Instance.ReLoginAfterUpdateEvent += new Game.OnReLoginAfterUpdate(ReLoginAfterUpdateDate);
    }

    private void OnDisable()
    {
        // Removal with a fresh delegate matches the one added in OnEnable, because delegates
        // compare equal by target and method.
        Singleton<Game>.Instance.GamePing -= new Game.OnGamePing(GamePing);
        Game.ClientNetWork._SocketNetWork.OnSocketDidConnectError -= new SocketNetWork_bw.OnDidConnectError(OnDidConnectError);
        Singleton<Game>.Instance.ReLoginAfterUpdateEvent -= new Game.OnReLoginAfterUpdate(ReLoginAfterUpdateDate);
    }

    // Use this for initialization
    private void Start()
    {
        Application.targetFrameRate = 30;
        Screen.sleepTimeout = SleepTimeout.NeverSleep; //设置不锁屏
        // Keeps this object, its subscriptions and its timer alive when ReLogin loads the Login
        // scene.
        DontDestroyOnLoad(gameObject); //保证这个脚本不会无板销毁
        bundleDownLoadControl = gameObject.GetComponent<BundleDownLoadControl>();
        BeginInitGame();
    }

    private void BeginInitGame()
    {
        // GetString returns an empty string for a missing key, so the system language is stored
        // only on first run; for example ChineseSimplified is saved as Chinese and French stays
        // French.
        string tempLanguage = PlayerPrefs.GetString("SystemLanguage");
        if (tempLanguage == null || tempLanguage == string.Empty)
        {
            PlayerPrefs.SetString("SystemLanguage", checkLanguage(Application.systemLanguage.ToString()));
        }
        Singleton<Game>.Instance.InitGameClient();

        GameObject objLoginMain = GameObject.Find("LoginMain");
        LoginMain loginMain = null;

        if (objLoginMain!=null)
        {
            loginMain = objLoginMain.GetComponent<LoginMain>();

            if (loginMain != null)
            {
                loginMain.LoginUI.InitState();
            }
        }

        bundleDownLoadControl = gameObject.GetComponent<BundleDownLoadControl>();

        Singleton<Game>.Instance.InitBaseData();
        Singleton<Game>.Instance.InitBaseGame_bw();

        Singleton<GameTexts>.Instance.Init(string.Empty);
        // The tip label's parent is shown only when a login screen exists and GameTexts reports
        // the language exists.
        if ((loginMain != null) && Singleton<GameTexts>.Instance.IsExistsLanguage)
        {
            loginMain.TipTextLabel.transform.parent.gameObject.SetActive(true);
        }

        Singleton<LoginTipsText>.Instance.InitTipsText();

        // Set before the login screen is initialised, so Update starts its work even when no
        // LoginMain is in the scene.
        _Inited = true;

        if (objLoginMain == null)
        {
            return;
        }
        if (loginMain == null)
        {
            // Looks the component up again in case the first lookup returned null.
            loginMain = objLoginMain.GetComponent<LoginMain>();
        }
        if (loginMain != null)
        {
            loginMain.InitGameLoginMain();
        }
    }

    public bool _Inited = false;
    // Update is called once per frame

    private void Update()
    {
        // Nothing, including the back key, is handled until BeginInitGame has finished.
        if (!_Inited)
        {
            return;
        }

        time = Game.GetServerTimeMs();
        // Advances the locally kept server clock by this frame's deltaTime.
        Game.UpdateLocalServerTime(Time.deltaTime);
        Singleton<Game>.Instance.Update();

        if (PingState)
        {
            if (Singleton<Game>.Instance.EnterGameState)    // 已经进入游戏之后才开始 ping 的流程
            {

            // currTime does not advance outside the game, so the timer resumes where it stopped
            // when play resumes.
            currTime += Time.deltaTime;
            switch (state)
            {
                case 1:
                    // Example: after GamePing sets currTime to 0, the request goes out on the
                    // first frame past 5 s and the timer switches to waiting.
                    if (currTime > SEND_TICKT_TIME)
                    {
                        //发送服务器ping
                        Singleton<Game>.Instance.GetServerTimes();
                        currTime = 0.0f;
                        state = 2;
                    }
                    break;
                case 2:
                    // State 2 has no exit here; only GamePing moves it back to 1. With no reset
                    // within 18 s, Count rises to at least 1, which meets COUNT_MAX, so the first
                    // timeout already reaches the dialog branch.
                    if (currTime > ACCEPT_TICKT_TIME)
                    {
                        Count++;
                        //超时
                        if (Count >= COUNT_MAX)
                        {
                            if (SendPing)
                            {
                                //断线
                                CreatMessageCase();
                                PingState = false;
                            }
                        }
                        // Restarting the wait means a suppressed timeout is checked again 18 s
                        // later.
                        currTime = 0.0f;
                    }
                    break;
                default:
                    break;
            }

            }
        }
        // Unity reports the Android back button as Escape; the same handler also runs for Escape
        // in the Windows editor and player.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Game.AndroidBackBtnMgr.OnAndroidBtnBackClicked();
            }
        }
    }
    private void OnApplicationFocus()
    {
    }

    private void OnApplicationPause()
    {
    }

    public void GamePing()
    {
        // Restarts the cycle with zero elapsed time and no counted timeouts, and re-arms PingState
        // after a disconnect dialog.
        currTime = 0.0f;
        PingState = true;
        Count = 0;
        state = 1;
    }

    /// <summary>
    /// socket断线
    /// </summary>
    /// <param name="error"></param>
    void OnDidConnectError(string error)
    {
        state = 2; //回到获得数据阶段
        // The next in-game frame passes the state 2 threshold, so the timeout branch runs at once
        // instead of after 18 s.
        currTime = ACCEPT_TICKT_TIME; //进入判断发送数据流程
        Count = 1; //断线可以重新尝试连接一次，看是否是服务器返回时间过慢导致断线，第二次提示断线
    }

    public void CreatMessageCase()
    {
        MessageCase messageCase = new MessageCase();
        //动态获取UI层级
        GameObject Obj = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
        if (Obj != null)
        {
            // Text id 1 from ExlDataMgr is the message; the OK callback always calls ReLogin.
            messageCase.ShowSingleBtn(ExlDataMgr.GetText(1), Obj, new MessageCase.OnOK(obj =>
            {
                ReLogin();
                //不管是否发送成功都断线重连
            }), null);
        }
    }

    private void ReLogin()
    {
        // Clears the entered flag and local data, forces a collection, reinitialises Game and
        // loads Login; ReLoginAfterUpdateDate runs the same steps after a version update event.
        Singleton<Game>.Instance._EnterGamed = false;
        Singleton<Game>.Instance.ClearLocalData_bw();
        GC.Collect();
        Singleton<Game>.Instance.InitGame_bw();
        Application.LoadLevel("Login");
    }

    private void ReLoginAfterUpdateDate()
    {
        GameDebug.Log("更新版本后进入游戏", "MyDebug=");
        Singleton<Game>.Instance._EnterGamed = false;
        Singleton<Game>.Instance.ClearLocalData_bw();
        GC.Collect();
        Singleton<Game>.Instance.InitGame_bw();
        Application.LoadLevel("Login");
    }

    /// <summary>
    /// Maps a Unity SystemLanguage name to the stored language key: null or empty gives English,
    /// both Chinese names give Chinese, and any other name passes through.
    /// </summary>
    public static string checkLanguage(string name)
    {
        if (string.IsNullOrEmpty(name))
        { return "English"; }

        if (name == "Chinese" || name == "ChineseSimplified")
        {
            return "Chinese";
        }

        return name;
    }
}
