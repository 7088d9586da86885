/*
 * Drives the login screen from its first display until the login UI takes over. InitGameLoginMain
 * arms a tween callback, and when the background tween ends, OnFinished sets the flags that let
 * Update run a two-step state machine. In step 1 it keeps trying to open the socket to the local
 * server until a connect callback sends the client version. Step 2 starts on a server-version or
 * server-list event and runs data init or the update flow once. Login then shows or auto-runs the
 * login UI, or, when isClickAgain is set, resends a device-code login.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Loing main.主类
/// </summary>
public class LoginMain : MonoBehaviour
{
    public LoginUI LoginUI;//登陆UI
    public GameObject LoginLoadingUI;//加载UI
    public GameObject BgSpr;
    public UISlider slider;//进度条
    public UILabel ProgressText;//进度文本
    public EffectUI EffectPanel;//方形块
    public UILabel TipTextLabel;//加载提示
    public UIInput InputSendLogin;
    /// <summary>
    /// Set by LoginUI just before it resends the version check on a later login click. When true,
    /// Login skips the UI and sends a device-code login with InputSendLogin's value.
    /// </summary>
    [HideInInspector]
    public bool isClickAgain;
    /// <summary>
    /// Seconds left before the next connect attempt in step 1. It starts at 1, so the first attempt
    /// comes one second after the tween ends, and it is reset to 6 after each attempt.
    /// </summary>
    private float _WaitTime = 1f;
    /// <summary>
    /// Compared with the attempt counter, not with a time: when _TryNum reaches 5, the retries stop
    /// and a message box offers to start over.
    /// </summary>
    private int _MaxWaitTime = 5;
    private int _TryNum = 1;
    /// <summary>
    /// Gate for the step machine in Update. Set by OnFinished and TryConnectAgain_bw, cleared when
    /// the retries run out or Login runs.
    /// </summary>
    bool bol;
    /// <summary>
    /// Once set by OnFinished, Update swaps the tip text every DelayRandomTime seconds.
    /// </summary>
    bool ChangTips;
    private float DelayRandomTime = 5f;
    /// <summary>
    /// Starts at 0, so the first tip appears on the first frame after translations are ready.
    /// </summary>
    float NextRandomTime;
    int _platform;                          //平台
    float index;
    bool isUpdateSliderValue;
    /// <summary>
    /// 1 while connecting, 2 once a server-version or server-list event arrives. It stays 0 until
    /// InitGameLoginMain runs, and no step runs while it is 0.
    /// </summary>
    int _StepState; //步骤状态
    UnityEngine.GameObject _CityGameGroup;

    void Awake()
    {
        if (_CityGameGroup == null)
        {
            _CityGameGroup = GameObject.Find("CityGameGroup");
        }

        isClickAgain = false;

        // The slider stays hidden until the background tween finishes and OnFinished shows it.
        slider.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        if (LoginUI != null)
        {
            LoginUI.gameObject.SetActive(false);
        }

        // Each handler added here is removed in OnDisable, so a disabled instance receives no Game
        // events.
        Singleton<Game>.Instance.CheckGetLaterEvent += CheckGetListSuccess;
        Singleton<Game>.Instance.GetServerVersionEvent += GetServerVersion;
        Singleton<Game>.Instance.CheckVersionOverEvent += CheckVersionOver;
        Singleton<Game>.Instance.SetProgressEvent += SetProgress;
        Singleton<Game>.Instance.OnS2CEnterGameEvt += EnterGame;
        Singleton<Game>.Instance.ExlDataInitEndEvt += EndInitExlData;

        AudioClip clip = Resources.Load("Musics/backmusic/Loading") as AudioClip;
        if (BackSoundMgr_bw.Instance != null)
        {
            BackSoundMgr_bw.Instance.PlaySound_bw(clip, true);
        }

        // If Global is not inited yet, nothing arms the tween callback here, and Update stays idle
        // until InitGameLoginMain is called.
        if (Global.Instance._Inited)
        {
            InitGameLoginMain();
        }
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.CheckGetLaterEvent -= CheckGetListSuccess;
        Singleton<Game>.Instance.GetServerVersionEvent -= GetServerVersion;
        Singleton<Game>.Instance.CheckVersionOverEvent -= CheckVersionOver;
        Singleton<Game>.Instance.SetProgressEvent -= SetProgress;
        Singleton<Game>.Instance.OnS2CEnterGameEvt -= EnterGame;
        Singleton<Game>.Instance.ExlDataInitEndEvt -= EndInitExlData;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void InitGameLoginMain()
    {
        _platform = Singleton<GamePlayerConfig>.Instance.GetInteger("Platform");
        slider.value = index;
        // Both flags are reset so a fresh pass starts unconnected. CheckSocketServerIp being false
        // is what makes step 1 attempt connections.
        Singleton<Game>.Instance.EnterGameState = false;
        Singleton<Game>.Instance.CheckSocketServerIp = false;
        TweenColor tc = BgSpr.GetComponent<TweenColor>();
        // OnFinished runs when the background tween completes, and that is what starts the step
        // machine.
        EventDelegate.Add(tc.onFinished, OnFinished);
        EffectPanel.InitEffectUI();
        _StepState = 1;

    }
    void EnterGame()
    {
        // Runs on the server's enter-game event: the city scene becomes LoadingMgr's next scene,
        // and Loading restarts the bar from zero.
        Singleton<LoadingMgr>.Instance.NextScene = GamePlayerConfig.CitySceneName;

        if (GameFps.GetInstance() != null)
        {
            GameFps.GetInstance().logPost(15);
        }
        Loading();
    }

    void EndInitExlData()
    {
        // The tip label's parent is shown only after the spreadsheet data is inited, so tips never
        // appear before that event.
        if (!TipTextLabel.transform.parent.gameObject.activeSelf)
        {
            TipTextLabel.transform.parent.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 进度条加载完成后
    /// </summary>
    public void OnFinished()
    {
        // Enables both flags read by Update: bol starts the step machine and ChangTips starts the
        // tip rotation.
        slider.gameObject.SetActive(true);
        LoginLoadingUI.gameObject.SetActive(true);
        bol = true;
        ChangTips = true;
    }
    void CheckVersionOver()
    {
        Login();
    }
    void Update()
    {
        if (ChangTips)
        {
            if (Time.time > NextRandomTime)
            {
                // The next time is advanced only after a tip is shown, so until translations are
                // ready the check is retried every frame.
                if (GameTexts.InitedTranslation)
                {
                    NextRandomTime = DelayRandomTime + Time.time;
                    TipTextLabel.text = ExlDataMgr.GetTranslation(Singleton<LoginTipsText>.Instance.RandomText());
                }
            }
        }


        if (!bol)
        {
            return;
        }

        if (_StepState == 1)
        {
            // InitGame_bw is called on every frame spent in step 1, not once.
            Singleton<Game>.Instance.InitGame_bw();
            OnProgress(GameTexts.ConnectServer);
            // The countdown runs only until ConnectCallBack_bw sets CheckSocketServerIp.
            if (!Singleton<Game>.Instance.CheckSocketServerIp)
            {
                _WaitTime -= Time.deltaTime;
                if (_WaitTime <= 0)
                {
                    try
                    {
                        if (Game.ClientNetWork.IsConnected())
                        {
                            Game.ClientNetWork.SocketClose();
                        }
                        Game.ClientNetWork.SocketConnect(GameIpConfig.LocalServerIp, GameIpConfig.LocalPort, ConnectCallBack_bw);
                    }
                    catch (Exception e)
                    {
                        Debug.Log("---client socket close error ==== " + e);
                    }

                    _WaitTime = 6f;
                    _TryNum++;
                }

                if (_TryNum == _MaxWaitTime)
                {
                    // Clearing bol halts the step machine until the dialog's button calls
                    // TryConnectAgain_bw.
                    bol = false;
                    LittleLoading.Close();
                    MessageCase msgBox = new MessageCase();
                    GameObject cameraObj = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
                    if (cameraObj != null)
                    {
                        msgBox.ShowSingleBtn(ExlDataMgr.GetText(1), cameraObj, (object obj) =>
                        {
                            TryConnectAgain_bw();
                        });
                    }
                }
            }
        }
        if (_StepState == 2)
        {
            // Update visits step 2 every frame, but StartCheckVersion makes it run InitGameInfo
            // only once.
            if (StartCheckVersion)
            {
                return;
            }

            StartCheckVersion = true;
            OnProgress(GameTexts.InitGame);
            InitGameInfo();

        }
    }
    void InitResCompute()
    {
        TotalResCount += 2;

        beforePeopleList = CityMainManager.GetPeopleDataByType(EWalkPeopleType.EMOVE);
        if (beforePeopleList != null)
        {
            TotalResCount += beforePeopleList.Count;
        }

        TotalResCount += 1;

        initedResState = 2;
    }


    int TotalResCount = 0;
    GameObject _oldprefab = null;



    List<int> beforePeopleList;
    int initedResState = 1;
    /// <summary>
    /// 检查更新
    /// </summary>
    bool StartCheckVersion = false;
    bool initedRes = false;
    void InitGameInfo()
    {
        // A data-loader flag of 1 initializes data here. When both the data and resource flags are
        // 1, the update flow is skipped and Login runs directly.
        if (GameDataLoaderConfig.DataLoaderFlag == 1)
        {
            Singleton<Game>.Instance.InitData_bw();
        }
        if (GameDataLoaderConfig.DataLoaderFlag == 1 && GameDataLoaderConfig.ResLoaderFlag == 1)
        {
            Login();
        }
        else
        {
            GameDebug.Log("检查更新", "MyDebug=");
            if (Loadddd.Instance != null)
            {
                // A pending hot update is consumed by clearing its flag before InitEnterGame, so
                // it is taken only once. Otherwise the streaming-asset check runs.
                if (Game.CheckVersionMgr.IsHotUpdate)
                {
                    Game.CheckVersionMgr.IsHotUpdate = false;
                    Loadddd.Instance.InitEnterGame();
                }
                else
                {
                    Loadddd.Instance.CheckIfMoveStreamingAsset();
                }

            }
            else
            {
                // With no Loadddd alive, the update prefab is created and its Loadddd component
                // gets the same choice. The data loader's flag is set to 2 first.
                GameObject _UpDateGD = GameAssetCache.LoadPrefab("Prefabs/Update_GD/Update_GD", false, true, true) as GameObject;
                GameObject _goUpdateGD_Main = GameObject.Instantiate(_UpDateGD) as GameObject;
                Singleton<GameDataLoader_bw>.Instance.flag = 2;

                Loadddd _Loadddd = _goUpdateGD_Main.GetComponent<Loadddd>();

                if (Game.CheckVersionMgr != null && Game.CheckVersionMgr.IsHotUpdate)//是否热更新
                {
                    Game.CheckVersionMgr.IsHotUpdate = false;
                    _Loadddd.InitEnterGame();
                }
                else
                {
                    _Loadddd.CheckIfMoveStreamingAsset();
                }
            }
        }
    }

    /// <summary>
    /// 设置进度
    /// </summary>
    /// <param name="value"></param>
    /// <param name="text"></param>
    void SetProgress(float value, string text)
    {
        // A null slider or label is tolerated. An empty text leaves the label unchanged, so
        // callers can move the bar alone.
        if (slider != null)
        {
            slider.value = value;
        }
        if (text != string.Empty && ProgressText != null)
        {
            ProgressText.text = ExlDataMgr.GetTranslation(text);
        }
    }

    void OnProgress(string text)
    {
        if (ProgressText != null)
        {
            ProgressText.text = ExlDataMgr.GetTranslation(text);
        }
    }

    /// <summary>
    /// 进度条
    /// </summary>
    public void Loading()
    {
        // Restarts the bar at zero, hides the login panel and hands over to LoginLoadingUI.Init.
        slider.value = 0;
        slider.gameObject.SetActive(true);
        if (LoginUI != null)
        {
            LoginUI.gameObject.SetActive(false);
        }

        LoginLoadingUI.gameObject.SetActive(true);

        LoginLoadingUI.GetComponent<LoginLoadingUI>().Init();
    }

    /// <summary>
    /// Resets everything step 1 reads: the next attempt comes after 1 s, and the counter restarts
    /// at 1, giving four more tries.
    /// </summary>
    void TryConnectAgain_bw()
    {
        LittleLoading.Open();
        Singleton<Game>.Instance.CheckSocketServerIp = false;
        bol = true;
        _WaitTime = 1f;
        _TryNum = 1;
    }
    void ConnectCallBack_bw()//连接
    {
        // Setting this first stops the retry countdown in Update before the version message goes
        // out.
        Singleton<Game>.Instance.CheckSocketServerIp = true;
        GameDebug.Log("发送版本验证信息" + GamePlayerConfig.ClientVersion, "MyDebug=");
        GameSendMsg.C2SCheckVersion(GamePlayerConfig.ClientVersion);
    }

    void CheckGetListSuccess()
    {
        GameDebug.Log("收到服务器列表", "MyDebug=");

        // The server list moves to step 2 only when both loader flags are 1. The server-version
        // event below moves to step 2 unconditionally.
        if (GameDataLoaderConfig.DataLoaderFlag == 1 && GameDataLoaderConfig.ResLoaderFlag == 1)
        {
            _StepState = 2;
        }
    }
    void GetServerVersion()
    {
        GameDebug.Log("收到服务器版本", "MyDebug=");
        _StepState = 2;
    }


    /// <summary>
    /// 登陆游戏--非重连
    /// </summary>
    void Login()
    {
        // The quest manager is cleared and rebuilt on every call, on both the first-login path and
        // the reconnect path.
        InitQuest();
        if (!isClickAgain)
        {
            // With TestLogin 1, the loading bar and panel are hidden so manual input can show.
            // With 0, the login UI starts an automatic login. Platform 0 also shows the login
            // panel.
            if (Singleton<GamePlayerConfig>.Instance.GetInteger("TestLogin") == 1)//主要是用于release时，是否开启手动输入
            {
                slider.value = 1f;
                slider.gameObject.SetActive(false);
                LoginLoadingUI.gameObject.SetActive(false);

            }
            if (_platform == 0)
            {
                LoginUI.gameObject.SetActive(true);
            }
            if (Singleton<GamePlayerConfig>.Instance.GetInteger("TestLogin") == 0)//主要是用于release时，是否开启手动输入
            {
                LoginUI.AutoLogin();
            }

            // Stops the step machine, so no further connect attempts happen once login starts.
            bol = false;
        }

        #region 重连
        else //点击重连按钮
        {
            // The reconnect path sends device-code login type 1 with InputSendLogin's text.
            GameSendMsg.DeviceCodeGameLogin(1, InputSendLogin.value);
        }
        #endregion
    }

    void InitQuest()
    {
        Game.QuestMgr.Clear();
        Game.QuestMgr.InitEmpireQuestList();
    }

}
