/*
 * Runs the main HUD for a scene that switches between a city view and a world map, and owns every
 * UI layer stacked on top of it. Full-screen panels go on uiPanelStack, windows on uiWindowsStack,
 * and a single popup in winObj. Each open loads a prefab under CenterCityUI and animates it in
 * after a two-frame wait; each close animates it out and then destroys it. _OpenedPath blocks
 * reopening the same prefab until a close clears it. OnSceneChange flips isInWorld and swaps HUD
 * parts, scene roots and music, while events subscribed in OnEnable drive battle tips, alert
 * lights and world info popups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class WorldUIMain : MonoBehaviour
{
    private const string citySpriteName = "SJ-huicheng_01";
    private const string worldSpriteName = "ZJM-map";
    private const string worldViewSpriteName = "show";
    private const string worldUnViewSpriteName = "full";
    // OnSceneChange's state and clearstate for going to the world: close the panels and move on.
    public const int L_M_WORLD = 1;
    public const int S_M_WORLD_INNER = 1;

    public GameObject TopWorldUI;
    public WorldTop WorldTopUI;
    public GameObject TopCityUI;
    public GameObject BottomUI;
    public GameObject TopRight;
    public GameObject TopWorldPanel;
    public GameObject BottomCityPanel;
    public GameObject CenterCityUI;
    public ChatUI chatui;
    
    public UISprite MainBtnSprite;
    public GameObject MainBtnSpr2;
    public GameObject MainBtnEffect;

    public UITexture RedEffect;
    public UITexture RedKuang;
    
    /// <summary>
    /// Full-screen panels, newest on top. Opening over an existing panel deactivates the old top,
    /// and closing re-activates the next one, so only the top panel is active while the others wait
    /// below it.
    /// </summary>
    public Stack<BtnData> uiPanelStack = new Stack<BtnData>();
    /// <summary>
    /// Pool of battle tip widgets parented to TopRight. A tip is never destroyed here; an inactive
    /// one is reused before a new one is instantiated.
    /// </summary>
    public List<WorldBattleTip> BattleTips = new List<WorldBattleTip>();
	/// <summary>
	/// Set by OnUpdateCityEffectByWatchTowerState when a support or rally entry is present and no
	/// hostile one is. OpenRedLight reads it to pick the green variant of the tip window.
	/// </summary>
	public bool SomeoneHelpme = false;
    
    /// <summary>
    /// Last instance to run Awake. Many methods go through this static, even from inside the
    /// instance itself.
    /// </summary>
    public static WorldUIMain Instance;

    /// <summary>
    /// True while the top and bottom HUD bars are on screen. OnView flips it after tweening the
    /// bars out or back in.
    /// </summary>
    public bool isWorldUIView;
    /// <summary>
    /// True while the world map is shown. OnSceneChange branches on the current value and then
    /// inverts it at the end.
    /// </summary>
    public bool isInWorld;
    public bool isCityState = false;

    public GameObject MenuView;
    public GameObject Queuetime;

    public GameObject HuiCheng;
    public GameObject RedLight;
    public GameObject GreenLight;
    public UILabel ServerTimeLabel;
    public GameObject ToMoveBottom;
    public GameObject ToMoveTop;
    public GameObject ToMoveRight;
    /// <summary>
    /// True while at least one full-screen panel is open. It is set by the panel open methods,
    /// cleared when the panel stack empties or everything is closed, and MoveCloud and
    /// OnSceneChange consult it.
    /// </summary>
    private bool isUIPanelOpen;
    /// <summary>
    /// Ensures GetKingID is requested only on the first switch into the world during this
    /// component's lifetime.
    /// </summary>
    private bool SendForKingID = false;
    /// <summary>
    /// True only between Awake and Start. It keeps the OnSceneChange call made from Awake from
    /// sending C2SQuitWorld.
    /// </summary>
    private bool FristIN;
    private int FightId;
    private int GoldCost;

    /// <summary>
    /// Tweens cached in Start and reconfigured by OnView to slide the top bar, the bottom bar and
    /// the menu button. All three are null-checked, so OnView still works before Start has run.
    /// </summary>
    private TweenPosition tempWorldTopTween;
    private TweenPosition tempBottomTween;
    private TweenPosition tempViewBtnTween;
    /// <summary>
    /// Interval in seconds between server clock label refreshes in Update.
    /// </summary>
    private float delayServerTime = 1.0f;
    private float nextServerTime = 0.0f;

    /// <summary>
    /// Base x offset for a battle tip. Each formation step moves the tip BattleBt further left; see
    /// ShowFightTips.
    /// </summary>
    private float BattlePos = -250f;
    private float BattleBt = 80f;

    /// <summary>
    /// Carries attack arguments through MessageCase's object callback. The struct is boxed on the
    /// way in and unboxed in DoWorldAttack.
    /// </summary>
    struct WorldAttackData
    {
        public net_pb.PBRss rss;
        public int x;
        public int y;
    }

    /// <summary>
    /// Carries scout coordinates and level through the same confirmation callback. The flag and
    /// role id travel separately in fields.
    /// </summary>
    struct WorldScoutData
    {
        public int x;
        public int y;
        public int level;
    }

    /// <summary>
    /// Writes the popup, world flag and both stacks to the debug log, top of each stack first,
    /// since Stack enumeration runs from the most recent push.
    /// </summary>
    public void LogStack()
    {
        if (Instance.winObj != null)
        {
            Debug.Log("WorldUIMain.Instance.winObj != null");
            if (Instance.winObj.UI != null)
            {
                Debug.Log("WorldUIMain.Instance.winObj.name == " + Instance.winObj.UI.name);
            }
            else
            {
                Debug.Log("WorldUIMain.Instance.winObj.UI == null");
            }
        }
        else
        {
            Debug.Log("WorldUIMain.Instance.winObj == null");
        }
        Debug.Log("isInWorld == " + isInWorld);
        Debug.Log("uiPanelStack Count = " + uiPanelStack.Count);
        foreach (var item in uiPanelStack)
        {
            Debug.Log("go.name == " + item.UI.name + " pushTime == " + item.pushTime);
        }
        Debug.Log("uiWindowsStack Count = " + uiWindowsStack.Count);
        foreach (var item in uiWindowsStack)
        {
            Debug.Log("go.name == " + item.UI.name + " pushTime == " + item.pushTime);
        }
    }

    /// <summary>
    /// Sets up the singleton and then runs OnSceneChange once to put the HUD in its starting state.
    /// In a city scene isInWorld starts true, so OnSceneChange takes its city branch and inverts
    /// the flag to false. In any other scene the flag starts false, the world branch runs, and the
    /// flag ends true.
    /// </summary>
    void Awake()
    {
        // Both alert light animations are given the same depth, 50.
        RedLight.GetComponent<UIAnimationCtrl>().SetDepth(50);
        GreenLight.GetComponent<UIAnimationCtrl>().SetDepth(50);
        index = 0;
        Instance = this;
        isWorldUIView = true;
        isInWorld = Singleton<Game>.Instance.SceneType == ESceneType.ECity;
        isUIPanelOpen = false;
        TopWorldUI.SetActive(false);
        // Must be set before the OnSceneChange call below so the city branch skips C2SQuitWorld
        // during startup.
        FristIN = true;
        // With null data, state and clearstate are both 0. Passing false skips camera sizing.
        OnSceneChange(null, false);
    }

    void Start()
    {
        // From here on, switching to the city sends C2SQuitWorld.
        FristIN = false;
        tempWorldTopTween = TopWorldPanel.GetComponent<TweenPosition>();
        tempBottomTween = BottomCityPanel.GetComponent<TweenPosition>();
        tempViewBtnTween = MenuView.GetComponent<TweenPosition>();
		GetResourceNumEffect.Instance.Init ();
    }

    /// <summary>
    /// Every handler added here is removed in OnDisable, so a disabled HUD stops reacting to game
    /// events.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.S2CWorldLandBuildingInfoEvt += OnWorldCityInfo;
        Singleton<Game>.Instance.OnS2CShowWonderInfoEvt += InitWonder;
        Singleton<Game>.Instance.OnAddTrackingPositonEvt += OnAddTrackingPositon;
        Singleton<Game>.Instance.AllianceReinforceMax += OnReinForceCase;
        Singleton<Game>.Instance.S2CMaxRallyCountEvt += OnMaxRallyCount;
        Singleton<Game>.Instance.OnS2CWonderMarchsEvt += WorldWonderViewArmyInfo;
        Singleton<Game>.Instance.OnReloadWatchTowerEvt += OnReloadWatchTower;
        Singleton<Game>.Instance.OnUpdateWatchTowerInfoListEvt += OnUpdateCityEffectByWatchTowerState;
        Singleton<Game>.Instance.OnWatchTowerInfoRmEvt += OnUpdateCityEffectByWatchTowerState;
        // Brings the alert lights up to date right away instead of waiting for the next watch
        // tower event.
        OnUpdateCityEffectByWatchTowerState();
        Singleton<Game>.Instance.QueueTimeFinish += QueueTimeRefresh;
        Singleton<Game>.Instance.S2CFightScriptID += ShowFightTips;
        Singleton<Game>.Instance.PirateAttackEve += PirateAttackMe;
        Singleton<Game>.Instance.ShowWindowEffect += JudgeGuide;
        // Shows the pending message box only when the socket state equals 4 and Global exists.
        if (Singleton<Game>.Instance.SocketState == 4 && Global.Instance != null)
        {
            Global.Instance.CreatMessageCase();
        }
    }

	void OnDisable()
	{
        Singleton<Game>.Instance.S2CWorldLandBuildingInfoEvt -= OnWorldCityInfo;
        Singleton<Game>.Instance.OnS2CShowWonderInfoEvt -= InitWonder;
        Singleton<Game>.Instance.OnAddTrackingPositonEvt -= OnAddTrackingPositon;
        Singleton<Game>.Instance.AllianceReinforceMax -= OnReinForceCase;
        Singleton<Game>.Instance.S2CMaxRallyCountEvt -= OnMaxRallyCount;
        Singleton<Game>.Instance.OnS2CWonderMarchsEvt -= WorldWonderViewArmyInfo;
        Singleton<Game>.Instance.OnReloadWatchTowerEvt -= OnReloadWatchTower;
        Singleton<Game>.Instance.OnUpdateWatchTowerInfoListEvt -= OnUpdateCityEffectByWatchTowerState;
        Singleton<Game>.Instance.OnWatchTowerInfoRmEvt -= OnUpdateCityEffectByWatchTowerState;
        Singleton<Game>.Instance.QueueTimeFinish -= QueueTimeRefresh;
        Singleton<Game>.Instance.S2CFightScriptID -= ShowFightTips;
        Singleton<Game>.Instance.PirateAttackEve -= PirateAttackMe;
        Singleton<Game>.Instance.ShowWindowEffect -= JudgeGuide;
	}

    void Update()
    {
        //地图罗盘转
        if (HuiCheng.activeSelf)
        {
            HuiCheng.transform.Rotate(Vector3.forward, -50 * Time.deltaTime);
        }

        // Uses unscaled real time, so the one-second label refresh keeps running while
        // Time.timeScale is changed.
        if (Time.realtimeSinceStartup > nextServerTime)
        {
            nextServerTime = Time.realtimeSinceStartup + delayServerTime;
            if (ServerTimeLabel != null)
            {
                ServerTimeLabel.text = Game.FormatTime(Game.GetServerTimeMs(), "HH:mm:ss");
            }
        }
    }

    /// <summary>
    /// Counter that makes OnRenderObject act only on its first call.
    /// </summary>
    int index = 0;
    /// <summary>
    /// Marks the game as entered on the first render callback after this object appears; later
    /// calls do nothing.
    /// </summary>
    void OnRenderObject()
    {
        if (index == 0)
        {
            Singleton<Game>.Instance.EnterGameState = true;
            index++;
            Debug.Log("` === OnRenderObject");
        }
    }

    public bool getPanelOpen()
    {
        return isUIPanelOpen;
    }

    //队列时间结束
    private void QueueTimeRefresh(QueueTimeType type)
    {
        if (type == QueueTimeType.QUEUE_BUILDING)
        {
            AudioClip ac = GameAssetCache.LoadAudioClip("Musics/gnmusic/jianzaoover");
            BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(ac);
        }
        else if (type == QueueTimeType.QUEUE_ALLIANCE || type == QueueTimeType.QUEUE_QUESTDAILY || type == QueueTimeType.QUEUE_VIP)
        {
            AudioClip ac = GameAssetCache.LoadAudioClip("Musics/gnmusic/jianzaoover");
            BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(ac);
        }
        else if (type == QueueTimeType.QUEUE_SCIENCE || type == QueueTimeType.QUEUE_BBSHIP)
        {
            AudioClip ac = GameAssetCache.LoadAudioClip("Musics/gnmusic/jianzaoover");
            BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(ac);
        }
    }

    //战斗开始提示
    private void ShowFightTips(net_pb.PBArg3 info)
    {
        int CVBaseLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        // The range comes from config row 112: arg1 is inclusive and arg2 is exclusive. Inside it,
        // no tip is shown at all.
        if (CVBaseLevel >= int.Parse(ExlField_GameConfig.GetArg1(112))
            && CVBaseLevel < int.Parse(ExlField_GameConfig.GetArg2(112)))
        {
            JudgeWeakGuide();
            return;
        }

        int scriptID = info.arg1;

        int formationID = info.arg2;

        int posID = info.arg3;

        if (!Singleton<Game>.Instance.IsShowBattaleTip)
        {
            return;
        }
        float x = 0;
        // A formation id of 0 falls back to the dock's alert formation before the id-6 check, so
        // an alert formation of 6 also takes the count-based position.
        if (formationID == 0)
        {
            formationID = Game.DockMgr.AlertFormationID;
        }

        if (formationID == 6)
        {
            int ArmCount = Game.DockMgr.WarShipFormation.Count + 1;
            switch (ArmCount)
            {
                case 1:
                    x = BattlePos - (ArmCount - 1) * BattleBt;
                    break;
                case 2:
                    x = BattlePos - (ArmCount - 1) * BattleBt;
                    break;
                case 3:
                    x = BattlePos - (ArmCount - 1) * BattleBt;
                    break;
                case 4:
                    x = BattlePos - (ArmCount - 1) * BattleBt;
                    break;
                case 5:
                    x = BattlePos - (ArmCount - 1) * BattleBt;
                    break;
                default:
                    x = BattlePos - (ArmCount - 1) * BattleBt;
                    break;
            }
        }
        else
        {
            switch (formationID)
            {
                case 1:
                    x = BattlePos - (formationID - 1) * BattleBt;
                    break;
                case 2:
                    x = BattlePos - (formationID - 1) * BattleBt;
                    break;
                case 3:
                    x = BattlePos - (formationID - 1) * BattleBt;
                    break;
                case 4:
                    x = BattlePos - (formationID - 1) * BattleBt;
                    break;
                case 5:
                    x = BattlePos - (formationID - 1) * BattleBt;
                    break;
                default:
                    x = BattlePos - (formationID - 1) * BattleBt;
                    break;
            }
        }

        WorldBattleTip temp;
        // Three cases: an empty pool creates the first tip, an inactive tip is reactivated and
        // reused, and when all tips are active a new one is added to the pool.
        if (BattleTips.Count == 0)
        {
            GameObject _go = GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldBattleTip") as GameObject;
            GameObject _gcg = NGUITools.AddChild(TopRight, _go);
            temp = _gcg.GetComponent<WorldBattleTip>();
            BattleTips.Add(temp);
            temp.InitBattleTip(scriptID, formationID, x, posID);
            return;
        }

        foreach (WorldBattleTip tt in BattleTips)
        {
            if (tt.gameObject.activeSelf == false)
            {
                tt.gameObject.SetActive(true);
                tt.InitBattleTip(scriptID, formationID, x, posID);
                return;
            }
        }

        GameObject __go = GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldBattleTip") as GameObject;
        GameObject ___gcg = NGUITools.AddChild(TopRight, __go);
        temp = ___gcg.GetComponent<WorldBattleTip>();
        BattleTips.Add(temp);
        temp.InitBattleTip(scriptID, formationID, x, posID);
    }

    /// <summary>
    /// Meant for when the base level-up window closes. It applies the same config row 112 level
    /// range as ShowFightTips and offers the go-home guide only inside it.
    /// </summary>
    public void JudgeGohomeGuideWhenACLvUPClose()
    {
        int CVBaseLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        if (CVBaseLevel >= int.Parse(ExlField_GameConfig.GetArg1(112))
            && CVBaseLevel < int.Parse(ExlField_GameConfig.GetArg2(112)))
        {
            JudgeWeakGuide();
        }
    }
    //判断回家弱引导
    private void JudgeWeakGuide()
    {
        // The finger appears only when no exit guide is running, no popup or window is open, and
        // the world map is showing.
        if (UIGuideMgr.Instance != null && (UIGuideMgr.Instance.ISGuideforExit()))
        {
            return;
        }

        if (WorldUIMain.Instance.winObj != null)
        {
            return;
        }

        if (WorldUIMain.Instance.uiWindowsStack.Count != 0)
        {
            return;
        }

        if (WorldUIMain.Instance != null && WorldUIMain.Instance.isInWorld)
        {
            SetGoHomWeakGuide(true);
        }
    }

    /// <summary>
    /// Bound to ShowWindowEffect. Any window effect hides both the go-home finger and the weak
    /// guide, and the bool argument is ignored.
    /// </summary>
    private void JudgeGuide(bool temp)
    {
        SetGoHomWeakGuide(false);
        HideWeakGuide();
    }

    //回家弱引导
    public GameObject GoHomeFinger;
    /// <summary>
    /// Showing the go-home finger also hides the pirate button finger, so the two hints never point
    /// at the same time.
    /// </summary>
    public void SetGoHomWeakGuide(bool temp)
    {
        if (GoHomeFinger == null)
        {
            return;
        }
        GoHomeFinger.SetActive(temp);
        if (temp)
        {
            SetBattleGuideFalse();
        }
    }

    //Pirate引导指向bug
    public void SetBattleGuideFalse()
    {
        if (WorldTopUI != null)
            WorldTopUI.FindPirateBtn.HideFingerAndEffect();
    }

    //判断BattleTips是否已经被显示
    public bool HaveNoBattleTips()
    {
        bool Nohav = true;
        if (BattleTips.Count == 0)
        {
            return Nohav;
        }
        else
        {
            for (int i = 0; i < BattleTips.Count; i++)
            {
                if (BattleTips[i].gameObject.activeSelf == true)
                {
                    Nohav = false;
                }
            }
        }
        return Nohav;
    }

    /// <summary>
    /// Hides the panel at once with alpha 0 and starts the entry animation in a coroutine. The
    /// counter reset here is shared with TweenSubBegin and sets the two-frame wait.
    /// </summary>
    public void TweenState(GameObject obj, int type = 0)
    {
        indexx = 0;
        obj.GetComponent<UIPanel>().alpha = 0.0f;

        StartCoroutine(TweenSubBegin(obj, type));
    }

    int indexx = 0;
    /// <summary>
    /// Waits two frames, presumably so the new panel has finished its layout, and then runs the
    /// entry animation chosen by type. Type 0 slides up from y -700 and type 2 slides down from y
    /// +700. Type 100 is type 0 with the panel itself as event receiver. Any other type scales from
    /// 0.1 to 1. Alpha is cleared again at the end and faded to 1 over 0.15 seconds.
    /// </summary>
    IEnumerator TweenSubBegin(GameObject obj, int type = 0)
    {
        while (indexx < 2)
        {
            yield return 0;
            indexx++;
        }

        // The panel may have been destroyed during the wait; in that case nothing is animated.
        if (obj == null) yield break;
        obj.GetComponent<UIPanel>().alpha = 1.0f;
        float CommonTime = 0.15f;
        if (type == 0)
        {
            // BackPanel stays open for the whole animation and is closed by the finish callback.
            BackPanel.Open();
            obj.transform.localPosition = new Vector3(0, -700f, 0);
            Vector3 vv13 = new Vector3(0, 0, 0);
            TweenPosition pos = TweenPosition.Begin(obj, 0.2f, vv13);
            pos.SetOnFinished(new EventDelegate(TweenPositionOver));
            pos.eventReceiver = this.gameObject;
        }
        else if (type == 2)
        {
            BackPanel.Open();
            TweenPosition pos = obj.GetComponent<TweenPosition>();
            if (pos == null)
            {
                // A TweenPosition is reused when the prefab has one and added otherwise.
                pos = obj.AddComponent<TweenPosition>();
            }
            pos.duration = CommonTime;
            obj.transform.localPosition = new Vector3(0, 700f, 0);
            pos.from = obj.transform.localPosition;
            pos.to = new Vector3(0f, 0f, 0f);
            pos.SetOnFinished(new EventDelegate(TweenPositionOver));
            pos.eventReceiver = this.gameObject;
            pos.ResetToBeginning();
            pos.PlayForward();
        }
        else if (type == 100)
        {
            BackPanel.Open();
            obj.transform.localPosition = new Vector3(0, -700f, 0);
            Vector3 vv13 = new Vector3(0, 0, 0);
            TweenPosition pos = TweenPosition.Begin(obj, 0.2f, vv13);
            pos.SetOnFinished(new EventDelegate(TweenPositionOver));
            pos.eventReceiver = obj;
        }
        else
        {
            BackPanel.Open();
            obj.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            Vector3 vv13 = new Vector3(1, 1, 1);
            TweenScale scale = TweenScale.Begin(obj, 0.2f, vv13);
            scale.duration = CommonTime;
            // NewObj is non-null only for OpenCommonUIPanel. TweenScaleOver then pushes it onto
            // the panel stack. OpenMainFuncUIPanel pushes its panel before animating and clears
            // NewObj, so the city-only callback runs instead and the panel is not pushed twice.
            if (NewObj != null)
            {
                scale.SetOnFinished(new EventDelegate(TweenScaleOver));
                scale.eventReceiver = this.gameObject;
            }
            else
            {
                scale.SetOnFinished(new EventDelegate(CityMainTweenScaleOver));
                scale.eventReceiver = this.gameObject;
            }
        }
        obj.GetComponent<UIPanel>().alpha = 0.0f;
        TweenAlpha.Begin(obj, CommonTime, 1);
    }

    /// <summary>
    /// The object CloseOnLastUIPanel destroys next. It is set by CloseTweenState and by
    /// CloseLastUIPanel.
    /// </summary>
    GameObject CloseObj;
    /// <summary>
    /// Animates a panel or popup out. Type 0 swaps the from and to of the panel's existing position
    /// tween, so a popup that slid in from y -700 to 0 slides back from 0 to -700. It then destroys
    /// the popup through TweenPositionFinish. Any other type scales to zero over 0.2 seconds and
    /// destroys CloseObj through TweenScaleFinish. Both types fade alpha to 0 over 0.1 seconds.
    /// </summary>
    public void CloseTweenState(GameObject obj, int type = 0)
    {
        CloseObj = obj;
        if (type == 0)
        {
            TweenPosition pos = obj.GetComponent<TweenPosition>();
            if (pos != null)
            {
                Vector3 v = pos.from;
                pos.from = pos.to;
                pos.to = v;
                pos.SetOnFinished(new EventDelegate(TweenPositionFinish));
                pos.eventReceiver = this.gameObject;
                pos.ResetToBeginning();
                pos.PlayForward();
            }
            else
            {
                // Without a position tween there is nothing to play, so the popup is removed at
                // once.
                TweenPositionFinish();
            }
        }
        else
        {
            BackPanel.Open();
            Vector3 vv13 = new Vector3(0, 0, 0);
            TweenScale scale = TweenScale.Begin(obj, 0.2f, vv13);
            scale.duration = 0.2f;
            scale.SetOnFinished(new EventDelegate(TweenScaleFinish));
            scale.eventReceiver = this.gameObject;
        }
        TweenAlpha.Begin(obj, 0.1f, 0);
    }

    void TweenPositionFinish()
    {
        CloseOnUIWindow();
        // Guide 35 is the only guide step for which this close does not advance the guide.
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId != 35)
        {
            Game.C2CGuide();
        }
        JudgeIfGuideFix();
    }

    /// <summary>
    /// Triggers the Fix freshman guide only when every blocker is clear: city scene, no panel open,
    /// no popup or window, no active guide type, no MM guide shown, the city view showing and no
    /// AirEffect present. The checks return early in that order.
    /// </summary>
    private static void JudgeIfGuideFix()
    {
        if (!Singleton<Game>.Instance.IsCityScene)
            return;
        if (Instance.getPanelOpen())
            return;
        if (Instance.GetWindowCount() > 0)
            return;
        if (UIGuideMgr.gettype())
            return;
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.isShowMM)
            return;
        if (!Instance.isInWorld && AirEffect.Instance == null)
        {
            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.Fix);
        }
    }

    /// <summary>
    /// One-shot flag. When it is set, the next scale-out close clears it and skips showing the
    /// quest finger that once.
    /// </summary>
    public static bool ClickGotoLand = false;
    /// <summary>
    /// Finish callback for the scale-out close of the last panel. It destroys CloseObj through
    /// CloseOnLastUIPanel and then runs the guide checks.
    /// </summary>
    void TweenScaleFinish()
    {
        BackPanel.Close();
        CloseOnLastUIPanel();
        Game.C2CGuide();
        BackPanel.Close();
        JudgeIfGuideFix();
        if (ClickGotoLand)
        {
            ClickGotoLand = false;
        }
        else if (AjustQuest.Instance != null)
        {
            AjustQuest.Instance.ShowThisFinger();
        }
    }

    /// <summary>
    /// Prefab path of the most recent open. Opening the same path again returns null or does
    /// nothing, and every close method resets it to empty so the path can be opened again.
    /// </summary>
    string _OpenedPath = string.Empty;

    /// <summary>
    /// 把新界面保存为当前窗口所展示的Panel
    /// </summary>
    /// <param name="path">界面prefab</param>
    public void OpenMainFuncUIPanel(string path)
    {
        // Repeating the open for the same path is ignored.
        if (_OpenedPath == path) return;
        
        Game.LocalResMgr.IsMainCityResUpdate = false;
        CloseUIWindow();
        CloseAllUIPanel();
		if (AjustQuest.Instance != null)
		{
			AjustQuest.Instance.CloseQuestFinger();
		}
        GameObject objWin = GameAssetCache.LoadPrefab(path) as GameObject;
        GameObject objIns = NGUITools.AddChild(CenterCityUI, objWin);
        uiPanelStack.Push(new BtnData(objIns, BtnData.OpenUIType.TypePanel, null));
        // A null NewObj makes the scale-in finish with CityMainTweenScaleOver, which hides the
        // scene backgrounds without pushing a second entry.
        NewObj = null;
        _OpenedPath = path;
        TweenState(objIns, 1);
        if (!isInWorld)
        {
            if (BottomUI == null || BottomUI.GetComponent<WorldBottomCity>() == null)
                return;
            BottomUI.GetComponent<WorldBottomCity>().AjustQuestView(true);
            HuiCheng.SetActive(false);
        }
        else
        {
            if (BottomUI == null || BottomUI.GetComponent<WorldBottomCity>() == null)
                return;
            BottomUI.GetComponent<WorldBottomCity>().AjustQuestView(false);
            HuiCheng.SetActive(true);
        }
        isUIPanelOpen = true;
        chatui.setchatips(false);
    }

    //UIWindow对应的UI
    public BtnData winObj = null;

    /// <summary>
    /// 打开弹窗UI界面
    /// </summary>
    public GameObject OpenUIWindow(string path, int type = 0)
    {
        if (_OpenedPath == path) return null;
        Game.LocalResMgr.IsMainCityResUpdate = false;
        CloseOnUIWindow();

        BackPanel.Open();
        if (AjustQuest.Instance != null)
        {
            AjustQuest.Instance.CloseQuestFinger();
        }
        GameObject objWin = GameAssetCache.LoadPrefab(path) as GameObject;
        GameObject objIns = NGUITools.AddChild(CenterCityUI, objWin);
        winObj = new BtnData(objIns, BtnData.OpenUIType.TypeWinObj, null);
        AudioClip ac = GameAssetCache.LoadAudioClip("Musics/gnmusic/tanchuang");
        BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(ac);
        if (type == 100)
            TweenState(winObj.UI, 100);
        else if (type == 0)
            TweenState(winObj.UI, 0);
        else
            TweenState(winObj.UI, 2);
        // This only balances the Open call above; the entry coroutine opens BackPanel again when
        // the animation actually starts.
        BackPanel.Close();
        _OpenedPath = path;
        return winObj.UI;
    }
    #region 追踪

    /// <summary>
    /// Holds the pending tracking target between the confirmation popup and the send in
    /// AddTracking2.
    /// </summary>
    net_pb.S2CTrackLocal trackPositionData = new net_pb.S2CTrackLocal();
    #endregion
    #region WorldWindows相关

    //一类普通窗口，为右键里加载的
    public Stack<BtnData> uiWindowsStack = new Stack<BtnData>();

    /// <summary>
    /// Slide direction for the window being opened. It is a single field read after the two-frame
    /// wait, so a second OpenWindows call within those frames decides the direction of both.
    /// </summary>
    bool _IsUPShow;

    int indexwindow = 0;
    /// <summary>
    /// Pushes a window immediately and slides it in from y -1000, or from y +1000 when IsUPShow is
    /// set, after a two-frame wait. Callers receive the instance at once, before it is visible, and
    /// can initialise it. Returns null when the same path is already open.
    /// </summary>
    public GameObject OpenWindows(string path, bool IsUPShow = false)
    {
        if (_OpenedPath == path) return null;
        _IsUPShow = IsUPShow;

        Game.LocalResMgr.IsMainCityResUpdate = false;

        BackPanel.Open();

        if (AjustQuest.Instance != null)
        {
            AjustQuest.Instance.CloseQuestFinger();
        }

        indexwindow = 0;

        GameObject _objIn = null;
        GameObject _objWin = GameAssetCache.LoadPrefab(path) as GameObject;
        _objIn = NGUITools.AddChild(CenterCityUI, _objWin);
        uiWindowsStack.Push(new BtnData(_objIn, BtnData.OpenUIType.TypeWindow, null));
        _objIn.GetComponent<UIPanel>().alpha = 0.0f;

        StartCoroutine(TweenWindowsBegin(_objIn));

        AudioClip ac = GameAssetCache.LoadAudioClip("Musics/gnmusic/tanchuang");
        BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(ac);

        _OpenedPath = path;
        return _objIn;
    }
    /// <summary>
    /// Shares the two-frame wait pattern of TweenSubBegin but uses its own counter, indexwindow.
    /// The slide takes 0.15 seconds and the alpha fade 0.2 seconds.
    /// </summary>
    IEnumerator TweenWindowsBegin(GameObject obj)
    {
        while (indexwindow < 2)
        {
            yield return 0;
            indexwindow++;
        }
        if (obj == null) yield break;

        obj.GetComponent<UIPanel>().alpha = 1.0f;

        TweenPosition pos = obj.GetComponent<TweenPosition>();
        if (pos == null)
        {
            pos = obj.AddComponent<TweenPosition>();
        }
        if (_IsUPShow)
        {
            pos.from = new Vector3(0f, 1000f, 0f);
        }
        else
        {
            pos.from = new Vector3(0f, -1000f, 0f);
        }
        pos.to = new Vector3(0f, 0f, 0f);
        pos.delay = 0f;
        pos.duration = 0.15f;
        pos.SetOnFinished(new EventDelegate(OpendWindows));
        pos.eventReceiver = this.gameObject;
        pos.ResetToBeginning();
        pos.PlayForward();

        obj.GetComponent<UIPanel>().alpha = 0.0f;
        TweenAlpha.Begin(obj, 0.2f, 1);
    }

    /// <summary>
    /// Runs when a window finishes sliding in. It releases BackPanel and notifies the guide and
    /// window effect listeners.
    /// </summary>
    void OpendWindows()
    {
        BackPanel.Close();
        Game.C2CGuide();
        Game.C2CShowWindowEffect(true);
    }

    /// <summary>
    /// Counts the windows plus the popup when one exists. Two stacked windows and an open popup
    /// give 3, and an empty stack with no popup gives 0.
    /// </summary>
    public int GetWindowCount()
    {
        if (winObj != null && winObj.UI != null)
            return uiWindowsStack.Count + 1;
        else
            return uiWindowsStack.Count;
    }

    /// <summary>
    /// Windows whose slide-out is still running, oldest first. Each CloseWindowsOver destroys index
    /// 0, so two closes started back to back are destroyed in the order they were started.
    /// </summary>
    List<GameObject> closeWindowsObj = new List<GameObject>();

    /// <summary>
    /// Pops the top window and slides it to y -3000 over 0.2 seconds before destroying it. The go
    /// argument is ignored, so it is always the top window that closes. An empty stack returns
    /// right after clearing _OpenedPath.
    /// </summary>
    public void CloseWindows(GameObject go = null)
    {
        _OpenedPath = string.Empty;
        if (uiWindowsStack.Count <= 0) return;
        BtnData tempBtn = uiWindowsStack.Pop();
        if (tempBtn == null)
        {
            GameDebug.Log("windows Stack为空", "MyDebug=");
            return;
        }
        GameObject objIns = tempBtn.UI;
        BackPanel.Open();
        Game.LocalResMgr.IsMainCityResUpdate = true;
        closeWindowsObj.Add(objIns);
        TweenPosition pos = objIns.GetComponent<TweenPosition>();
        if (pos == null)
        {
            pos = objIns.AddComponent<TweenPosition>();
        }
        objIns.transform.localPosition = new Vector3(0f, 0f, 0f);
        pos.from = new Vector3(0f, 0f, 0f);
        pos.to = new Vector3(0f, -3000f, 0f);
        pos.duration = 0.2f;
        pos.SetOnFinished(new EventDelegate(CloseWindowsOver));
        pos.eventReceiver = this.gameObject;
        pos.ResetToBeginning();
        pos.PlayForward();
    }
    //用于UPShow的关闭方式
    public void CloseUPShowWindows(GameObject go = null)
    {
        _OpenedPath = string.Empty;
        if (uiWindowsStack.Count <= 0) return;
        BtnData tempBtn = uiWindowsStack.Pop();
        if (tempBtn == null)
        {
            GameDebug.Log("windows Stack为空", "MyDebug=");
            return;
        }
        GameObject objIns = tempBtn.UI;
        BackPanel.Open();
        closeWindowsObj.Add(objIns);
        TweenPosition pos = objIns.GetComponent<TweenPosition>();
        if (pos == null)
        {
            pos = objIns.AddComponent<TweenPosition>();
        }
        objIns.transform.localPosition = new Vector3(0f, 0f, 0f);
        pos.from = new Vector3(0f, 0f, 0f);
        pos.to = new Vector3(0f, 3000f, 0f);
        pos.duration = 0.2f;
        pos.SetOnFinished(new EventDelegate(CloseWindowsOver));
        pos.eventReceiver = this.gameObject;
        pos.ResetToBeginning();
        pos.PlayForward();
    }
    //关闭break all
    public void CloseAllWindows()
    {
        _OpenedPath = string.Empty;
        foreach (var item in uiWindowsStack)
        {
            GameObject.Destroy(item.UI);
        }
        uiWindowsStack.Clear();
        BackPanel.Close();
        Game.LocalResMgr.IsMainCityResUpdate = true;
        JudgeIfGuideFix();
        DesTipMgr.CloseTip();

    }

    /// <summary>
    /// Destroys the oldest window that is closing. It then releases BackPanel and re-runs the guide
    /// checks, because closing a window may have been the last blocker.
    /// </summary>
    void CloseWindowsOver()
    {
        BackPanel.Close();
        if (closeWindowsObj.Count > 0 && closeWindowsObj != null)
        {
            GUIDebugger.AddDebugString("----close delete obj name---- ===" + closeWindowsObj[0].name);
            GameObject.Destroy(closeWindowsObj[0]);
            closeWindowsObj.Remove(closeWindowsObj[0]);
        }
        Game.C2CGuide();
        JudgeIfGuideFix();
    }
    #endregion ======
    /// <summary>
    /// Finish callback for slide-in panels and popups. It releases BackPanel and signals that a
    /// window effect is showing.
    /// </summary>
    public void TweenPositionOver()
    {
        Game.C2CGuide();
        BackPanel.Close();
        Game.C2CShowWindowEffect(true);
    }

    /// <summary>
    /// Scale-in finish for OpenMainFuncUIPanel. Hiding the scene backgrounds keeps the full-screen
    /// panel as the only visible layer.
    /// </summary>
    private void CityMainTweenScaleOver()
    {
        Game.C2CGuide();
        BackPanel.Close();
        CloseAllScenceBg();
    }

    /// <summary>
    /// Scale-in finish for OpenCommonUIPanel. The panel joins the stack only now, so
    /// CloseLastUIPanel cannot reach it while it is still animating. The previous top is
    /// deactivated first.
    /// </summary>
    void TweenScaleOver()
    {
        if (uiPanelStack.Count > 0)
        {
            GameObject obj = uiPanelStack.Peek().UI;
            obj.SetActive(false);
        }

        uiPanelStack.Push(new BtnData(NewObj, BtnData.OpenUIType.TypePanel, null));
        Game.C2CShowEffect(true);
        BackPanel.Close();
        Game.C2CGuide();
        CloseAllScenceBg();
    }

    /// <summary>
    /// The panel that TweenScaleOver pushes. It is null when the scale-in came from
    /// OpenMainFuncUIPanel.
    /// </summary>
    GameObject NewObj;
    /// <summary>
    /// Opens a panel on top of the stack without closing the panels below it; only the popup is
    /// closed. If the HUD bars are hidden, OnView brings them back first. On an empty stack, or
    /// when openEffectType is 1, the panel scales in and is pushed when the tween ends. Otherwise
    /// the old top is hidden and the new panel is pushed at once with no animation.
    /// </summary>
    public GameObject OpenCommonUIPanel(GameObject prefab, int openEffectType = 0)
    {
        Game.LocalResMgr.IsMainCityResUpdate = false;
        CloseUIWindow();
        if (!WorldUIMain.Instance.isWorldUIView)
        {
            WorldUIMain.Instance.OnView();
        }
        BackPanel.Open();
        if (AjustQuest.Instance != null)
        {
            AjustQuest.Instance.CloseQuestFinger();
        }
        GameObject newObj = NGUITools.AddChild(CenterCityUI, prefab);
        NewObj = newObj;
        if (uiPanelStack.Count == 0)
        {
            TweenState(newObj, 1);
        }
        else
        {
            if (openEffectType == 1)
            {
                TweenState(newObj, 1);
            }
            else
            {
                if (uiPanelStack.Count > 0)
                {
                    GameObject obj = uiPanelStack.Peek().UI;
                    obj.SetActive(false);
                }

                uiPanelStack.Push(new BtnData(newObj, BtnData.OpenUIType.TypePanel, null));
                BackPanel.Close();
            }
        }

        if (!isInWorld)
        {
            BottomUI.GetComponent<WorldBottomCity>().AjustQuestView(true);
            HuiCheng.SetActive(false);
        }
        else
        {
            HuiCheng.SetActive(true);
            BottomUI.GetComponent<WorldBottomCity>().AjustQuestView(false);
        }
        isUIPanelOpen = true;
        chatui.setchatips(false);
        AudioClip ac = GameAssetCache.LoadAudioClip("Musics/gnmusic/tanchuang");
        BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(ac);
        return newObj;
    }


    /// <summary>
    /// Path-based overload. It sets _OpenedPath only after the prefab overload returns, because
    /// that overload calls CloseUIWindow, which clears the field. Returns null when the path is
    /// already open.
    /// </summary>
    public GameObject OpenCommonUIPanel(string path, int openEffectType = 0)
    {
        if (_OpenedPath == path) return null;
        Game.LocalResMgr.IsMainCityResUpdate = false;
        if (AjustQuest.Instance != null)
        {
            AjustQuest.Instance.CloseQuestFinger();
        }
        GameObject prefab = GameAssetCache.LoadPrefab(path) as GameObject;
        GameObject newObj = OpenCommonUIPanel(prefab, openEffectType);
        _OpenedPath = path;
        return newObj;
    }

    /// <summary>
    /// Destroys the popup at once and clears the slot. A slot that is already empty only resets
    /// _OpenedPath and BackPanel and reruns the guide check.
    /// </summary>
    public void CloseOnUIWindow()
    {
        _OpenedPath = string.Empty;
        BackPanel.Close();
        if (winObj != null && winObj.UI != null)
        {
            GameObject.Destroy(winObj.UI); winObj = null;
        }
        JudgeIfGuideFix();
    }

    /// <summary>
    /// Closes the popup. Type 0 runs the slide-out and any other value destroys it immediately.
    /// March selection is reset on every call, whether or not a popup exists.
    /// </summary>
    public void CloseUIWindow(int type = 0)
    {
        _OpenedPath = string.Empty;
        Game.LocalResMgr.IsMainCityResUpdate = true;
        Game.C2CShowWindowEffect(false);
        WorldMarchItemUI.MarchID = 0;
        if (winObj != null && winObj.UI != null)
        {
            if (type == 0)
            {
                CloseTweenState(winObj.UI, 0);
            }
            else
            {
                CloseOnUIWindow();
            }
        }
    }

    /// <summary>
    /// Cached lookup of the object named Scene Root. GameObject.Find runs again only while the
    /// cached value is null or destroyed.
    /// </summary>
    GameObject SceneRoot = null;
    private GameObject GetSceneRoot()
    {
        if (SceneRoot == null)
        {
            SceneRoot = GameObject.Find("Scene Root");
        }
        return SceneRoot;
    }

    /// <summary>
    /// Destroys CloseObj. When the stack is now empty it also restores the HUD: the compass shows
    /// in the city view and hides in the world view. Every call reports the remaining stack count
    /// to the radio button state.
    /// </summary>
    public void CloseOnLastUIPanel()
    {
        _OpenedPath = string.Empty;
        GameObject.Destroy(CloseObj);
        if (uiPanelStack.Count == 0)
        {
            if (!isInWorld)
            {
                BottomUI.GetComponent<WorldBottomCity>().AjustQuestView(true);
                HuiCheng.SetActive(true);
            }
            else
            {
                HuiCheng.SetActive(false);
                BottomUI.GetComponent<WorldBottomCity>().AjustQuestView(false);
            }
            isUIPanelOpen = false;
            chatui.setchatips(true);
        }
        Game.LocalResMgr.IsMainCityResUpdate = true;
        Game.LocalWorldMianRadioBtnState(uiPanelStack.Count);
    }

    /// <summary>
    /// 关闭最后一个界面
    /// </summary>
    public void CloseLastUIPanel(ClosePanelEnum CloseEnum = ClosePanelEnum.CLOSE_EFFECT)
    {
        _OpenedPath = string.Empty;
        Game.C2CShowEffect(false);
        if (uiPanelStack.Count == 0)
        {
            GameDebug.Log("关闭最后一个面板为0了", "MyDebug=");
            GUIDebugger.AddDebugString("关闭最后一个面板为0了");
            return;
        }


        // The quest view setting is chosen before popping, so it applies even if the popped entry
        // turns out to be null.
        if (WorldUIMain.Instance.isInWorld)
        {
            BottomUI.GetComponent<WorldBottomCity>().AjustQuestView(false);
        }
        else
        {
            BottomUI.GetComponent<WorldBottomCity>().AjustQuestView(true);
        }
        BtnData btnDate = uiPanelStack.Pop();
        if (btnDate == null)
        {
            GameDebug.Log("Go为空了", "MyDebug=");
            return;
        }
        GameObject Go = btnDate.UI;
        if (uiPanelStack.Count > 0)
        {
            GameObject obj = uiPanelStack.Peek().UI;
            obj.SetActive(true);
			// Puts the scene back, since a panel opened with the scale animation hid it.
			ShowScenceBg();
        }

        if (CloseEnum == ClosePanelEnum.NO_CLOSE_EFFECT || uiPanelStack.Count > 0)
        {
            CloseObj = Go;
            CloseOnLastUIPanel();
            JudgeIfGuideFix();
        }
        else
        {
            BackPanel.Open();
            ShowScenceBg();
            CloseTweenState(Go, 1);
        }
    }

	//关闭所有界面
	public void CloseAllUIPanel()
    {
        _OpenedPath = string.Empty;
        Game.LocalResMgr.IsMainCityResUpdate = true;
        CloseUIWindow();
        Game.C2CShowEffect(false);
        CloseAllWindows();
        ShowScenceBg();
        foreach (var item in uiPanelStack)
        {
            GameObject.Destroy(item.UI);
        }
        uiPanelStack.Clear();
        // BottomUI and its WorldBottomCity component are both checked, because this also runs from
        // OpenMainFuncUIPanel and from scene changes.
        if (BottomUI != null && BottomUI.GetComponent<WorldBottomCity>() != null)
        {
            if (!isInWorld)
            {
                BottomUI.GetComponent<WorldBottomCity>().AjustQuestView(true);
            }
            else
            {
                BottomUI.GetComponent<WorldBottomCity>().AjustQuestView(false);
            }
        }
        isUIPanelOpen = false;
        chatui.setchatips(true);
        Game.LocalWorldMianRadioBtnState(uiPanelStack.Count);
        JudgeIfGuideFix();
    }
    //关闭所有scene 背景
    public void CloseAllScenceBg()
    {
        _OpenedPath = string.Empty;
        WorldInit.Instance.My2DCitySceneMainObj.SetActive(false);

        WorldInit.Instance.obj_f1.SetActive(false);
        WorldInit.Instance.obj_f2.SetActive(false);
    }
	//显示所有scene 背景
	public void ShowScenceBg()
    {
        if (isInWorld)
        {
			WorldInit.Instance.My2DCitySceneMainObj.SetActive(false);
			WorldInit.Instance.MyWorldSceneMainObj.SetActive(true);
            WorldInit.Instance.obj_f1.SetActive(true);
            WorldInit.Instance.obj_f2.SetActive(true);
        }
        else
        {
			WorldInit.Instance.My2DCitySceneMainObj.SetActive(true);
			WorldInit.Instance.MyWorldSceneMainObj.SetActive(false);
        }
    }

    //打开大建筑建造/升级需求列表界面
    public void OpenBuildRequireUI(net_pb.S2CBuildingInfo info, BuildingCreateOrUpgradeState state)
    {
        // OpenCommonUIPanel returns null when this prefab path is already open, so the init is
        // skipped in that case.
        GameObject obj = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/CityUI/BuildingRequirementList");
        if (obj == null) return;
        CityBuildingRequirementUIMgr uimgr = obj.GetComponent<CityBuildingRequirementUIMgr>();
        uimgr.Init(info, state);
    }

    /// <summary>
    /// Applies the land building info only when its point matches the resource the world currently
    /// has selected. A reply for a tile that is no longer selected is dropped after the loading
    /// indicator closes.
    /// </summary>
    private void OnWorldCityInfo(net_pb.PBRss info)
    {
        LittleLoading.Close();
        if (World.Instance.data != null && World.Instance.data.res != null && info.point.x == World.Instance.data.res.point.x
            && info.point.y == World.Instance.data.res.point.y)
        {
           World.Instance.AddWorldRseInfoObj(World.Instance.data, info);
        }
    }

    private void InitWonder(net_pb.S2CWonderInfo info)
    {
        LittleLoading.Close();
        // The reply counts as a wonder when either the resource type or the land type of the
        // selected data equals 4. The selected resource is then replaced with the wonder from the
        // reply.
        if (World.Instance.data != null)
        {
            if ((World.Instance.data.res != null && World.Instance.data.res.type == 4) ||
                (World.Instance.data.Data != null && World.Instance.data.Data.landType == 4))
            {
                World.Instance.data.res = info.wonder;
                World.Instance.AddWorldRseInfoObj(World.Instance.data, info.wonder, info);
            }
        }
    }

    void OnMaxRallyCount(int x, int y, int rallyId, int count, int rallyType)
    {
    }

    /// <summary>
    /// Asks for confirmation before tracking a target. A target of 0 is ignored. When the alliance
    /// name is empty the label is the text plus the player name; otherwise the alliance name in
    /// parentheses comes before the player name.
    /// </summary>
    void OnAddTrackingPositon(net_pb.S2CTrackLocal ays)
    {
        if (ays.target == 0) return;

        String ss = string.Empty;

        if (ays.allianceName == string.Empty)
        {
            ss = ExlDataMgr.GetText(1082) + ":" + ays.name;
        }
        else
        {

            ss = ExlDataMgr.GetText(1082) + ":" + "(" + ays.allianceName + ")" + ays.name;
        }


        GameObject win = OpenUIWindow("Prefabs/Items/ItemSingle");
        if (win == null) return;
        ItemSingle item = win.GetComponent<ItemSingle>();
        // The popup uses item 150 and calls AddTracking with the event data as its argument.
        item.InitItemSingle(150, AddTracking, ays, ss, 0, "Target");
    }

    /// <summary>
    /// Stores the chosen target for AddTracking2.
    /// </summary>
    private void AddTracking(object data)
    {
        trackPositionData = (net_pb.S2CTrackLocal)data;

        int count = 0;
        foreach (var item in Game.ItemsMgr.ItemAllList)
        {
            if (item.item_id == 150)
            {
                count = item.num;
            }
        }

        AddTracking2(null);
    }

    /// <summary>
    /// Sends the tracking request built from the stored target, clears it, and closes the popup
    /// with its slide-out.
    /// </summary>
    void AddTracking2(object obj)
    {
		GameSendMsg.C2SAddTracking(trackPositionData.track_role_id, trackPositionData.point, trackPositionData.name, trackPositionData.countryId, trackPositionData.allianceName, trackPositionData.allianceTag);
        trackPositionData = null;
        WorldUIMain.Instance.CloseUIWindow();
    }

	#region 右上角3个按钮认情况
    public void OnReloadWatchTower()
    {
        OnUpdateCityEffectByWatchTowerState();
    }

    /// <summary>
    /// Sets the alert lights from the current threats, and does nothing while the radar building is
    /// locked. Pirate attacks win first. After that, the first watch entry with state 1 or 3 turns
    /// the light red and ends the scan. If only states 2 or 4 are found, the light is green.
    /// Otherwise both lights are off. The parameter exists only to match the event signature and is
    /// not read.
    /// </summary>
    public void OnUpdateCityEffectByWatchTowerState(net_pb.S2CWatchInfo w = null)
    {
        if (!Game.CityMgr.IfUnlock(BuildingType.Radar))
        {
            return;
        }

        bool exitSomeoneHelpme = false;
        // The red light and the help flag are reset before evaluating, so a threat that has gone
        // away clears the light.
        SetRedLight(false);
		SomeoneHelpme = false;
        PirateAttacklist = Game.PirateMgr.GetPirateAttackList();
        if (PirateAttacklist.Count > 0)
        {
            RedKuang.gameObject.SetActive(true);
            RedKuang.color = Color.red;
            SetRedLight(true);
            return;
        }

        foreach (net_pb.S2CWatchInfo w1 in Game.MyMarchListMgr.WatchTowerInfoList)
        {
            // Type 1 entries take their state from the target intent. Type 2 entries become state
            // 5, which matches neither the red nor the green branch below.
            int state = -1;
            if (w1.type == 1)
            {
                state = w1.hint.target.intent;
            }
            else if (w1.type == 2)   // 被侦察了
            {
                state = 5;
            }
            if (state == 1 || state == 3)///攻击或者侦查
            {
                SetRedLight(true);
                return;
            }
            if (state == 2 || state == 4)///支援或者集结
            {
                exitSomeoneHelpme = true;
            }
        }

        if (exitSomeoneHelpme)
        {
            SomeoneHelpme = true;
            RedKuang.color = Color.green;
            SetGreenLight();
        }
        else
        {
            SetRedLight(false);
        }
    }

    /// <summary>
    /// Refreshed from the pirate manager on each alert evaluation. ClickRedLight reads it to decide
    /// which window to open.
    /// </summary>
    public List<PirateAnimationData> PirateAttacklist = new List<PirateAnimationData>();
   /// <summary>
   /// Re-evaluates the lights when a pirate attack event arrives.
   /// </summary>
   public void PirateAttackMe()
   {
       OnUpdateCityEffectByWatchTowerState();
   }

    // 设置红灯
    public void SetRedLight(bool temp)
    {
        RedLight.SetActive(temp);
        GreenLight.SetActive(false);
        if (temp)
        {
            if (RedKuang.gameObject.activeSelf == true)
            {
                RedKuang.gameObject.SetActive(false);
            }

            if (RedEffect.gameObject.activeSelf == false)
            {
                RedEffect.gameObject.SetActive(true);
            }

            if (RedEffect.gameObject.activeSelf == true)
            {
                TweenColor btween = UITweener.Begin<TweenColor>(RedEffect.gameObject);
                btween.ResetToBeginning();
                btween.Play();
            }
        }
        else
        {
            if (RedKuang.gameObject.activeSelf == true)
            {
                RedKuang.gameObject.SetActive(false);
            }

            if (RedEffect.gameObject.activeSelf == true)
            {
                RedEffect.gameObject.SetActive(false);
            }
        }

        if (temp)
        {
            foreach (net_pb.S2CWatchInfo w1 in Game.MyMarchListMgr.WatchTowerInfoList)
            {
                if (w1.type == 1 && w1.hint.target.intent == 1 && w1.hint.target.target == 1)   // 看是否是集结 消息
                {
                    // 集结出发了
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Hides the red effect and shows the frame, restarting its color tween so the pulse starts
    /// fresh each time help is detected, then shows the green light.
    /// </summary>
    void SetGreenLight()
    {
        if (RedEffect.gameObject.activeSelf == true)
        {
            RedEffect.gameObject.SetActive(false);
        }

        if (RedKuang.gameObject.activeSelf == false)
        {
            RedKuang.gameObject.SetActive(true);
        }

        if (RedKuang.gameObject.activeSelf == true)
        {
            TweenColor btween = UITweener.Begin<TweenColor>(RedKuang.gameObject);
            btween.ResetToBeginning();
            btween.Play();
        }
        GreenLight.SetActive(true);
    }

    /// <summary>
    /// Opens the alert window when pirates are attacking or a watch entry has type 1 with target
    /// intent 1 and target 1. Otherwise it opens the tip window.
    /// </summary>
    public void ClickRedLight()
    {
        bool exitRallyCall = false;
        if (PirateAttacklist.Count > 0)
        {
            exitRallyCall = true;
            OpenRedLight(exitRallyCall);
            return;
        }

        foreach (net_pb.S2CWatchInfo w in Game.MyMarchListMgr.WatchTowerInfoList)
        {
            if (w.type == 1 && w.hint.target.intent == 1 && w.hint.target.target == 1)   // 看是否是集结 消息
            {
                    exitRallyCall = true;
                    break;
            }
        }

        OpenRedLight(exitRallyCall);
    }

    private void OpenRedLight(bool temp)
    {
        if (temp)
        {
            GameObject gocd = WorldUIMain.Instance.OpenWindows("Prefabs/Dock/DockRedLightAlert");
            DockRedLightAlert tempRedAlert = gocd.GetComponent<DockRedLightAlert>();
            tempRedAlert.InitDockRedLightAlert();
        }
        else
        {
            GameObject go1 = WorldUIMain.Instance.OpenWindows("Prefabs/Dock/DockRedLightTip");
            // SomeoneHelpme comes from the last light evaluation, so the green tip appears only
            // when that run found help and no threat.
            if (SomeoneHelpme)
            {
                DockRedLightTip tempRedTip = go1.GetComponent<DockRedLightTip>();
                tempRedTip.InitGreenLightTip();
            }
            else
            {
                DockRedLightTip tempRedTip = go1.GetComponent<DockRedLightTip>();
                tempRedTip.InitDockRedLightTip();
            }
        }
    }
    #endregion

    /// <summary>
    /// Asks for confirmation first when the player's city is under protection, unless the target
    /// resource type is 11. The arguments are packed into a struct so the MessageCase callback can
    /// pass them to DoWorldAttack.
    /// </summary>
    public void OnWorldAttack(net_pb.PBRss rss, int x, int y)
    {
        WorldAttackData wad = new WorldAttackData();
        wad.rss = rss;
        wad.x = x;
        wad.y = y;

        if (Game.BufferMgr.IsMyCityInProtect() && rss.type != 11)
        {
            MessageCase msg = new MessageCase();
            msg.Show(ExlDataMgr.GetText(1225), WorldUIMain.Instance.CenterCityUI, DoWorldAttack, null, wad);
            return;
        }
        DoWorldAttack(wad);
    }

    /// <summary>
    /// Closes the popup, then opens a troop picker that depends on how many formations exist. More
    /// than one gives the formation chooser. Exactly one goes straight to that formation's send
    /// screen. With none, no window opens.
    /// </summary>
    void DoWorldAttack(object obj)
    {
        WorldAttackData wad = (WorldAttackData)obj;

        WorldUIMain.Instance.CloseUIWindow();

        if (Game.DockMgr.WarShipFormation.Count > 1)
        {
            GameObject gogo = WorldUIMain.Instance.OpenWindows("Prefabs/WorldUI/WorldArmSendFormationUI");
            WorldArmSendFormationUI tempWorldArm = gogo.GetComponent<WorldArmSendFormationUI>();
            tempWorldArm.Init(wad.rss, wad.x, wad.y, 0, true);
        }

        if (Game.DockMgr.WarShipFormation.Count == 1)
        {
            GameObject go = WorldUIMain.Instance.OpenWindows("Prefabs/Dock/DockFormationInfo");
            DockFormationInfo tempWarShipFormation = go.GetComponent<DockFormationInfo>();
            tempWarShipFormation.InitSendArmy(wad.rss, wad.x, wad.y, 0, true);
            tempWarShipFormation.InitFormationInfo(Game.DockMgr.WarShipFormation[0], 1, true);
        }
    }

    /// <summary>
    /// Scout options kept in fields, because WorldScoutData carries only x, y and level. A second
    /// OnWorldScout before the first confirmation overwrites them.
    /// </summary>
    bool flag = false;
    long rolleId = 0;
    /// <summary>
    /// Like OnWorldAttack, it asks for confirmation when the city is protected. There is no
    /// exception by resource type.
    /// </summary>
    public void OnWorldScout(int x, int y, bool flag = false, int level = -1, long roleid = 0)
    {
        this.flag = flag;
        rolleId = roleid;

        WorldScoutData wsd = new WorldScoutData();
        wsd.x = x;
        wsd.y = y;
        wsd.level = level;

        if (Game.BufferMgr.IsMyCityInProtect())
        {
            MessageCase msg = new MessageCase();
            msg.Show(ExlDataMgr.GetText(1226), WorldUIMain.Instance.CenterCityUI, DoWorldScout, null, wsd);
            return;
        }

        DoWorldScout(wsd);
    }
    /// <summary>
    /// Opens the scout window with the stored flag and role id. OpenWindows returns null for a path
    /// that is already open, so the window must not already be the last one opened.
    /// </summary>
    void DoWorldScout(object obj)
    {
        WorldScoutData wsd = (WorldScoutData)obj;

        GameObject win = WorldUIMain.Instance.OpenWindows("Prefabs/WorldUI/WorldScoutUI");
        WorldScoutUI scout = win.GetComponent<WorldScoutUI>();
        scout.Init(ExlDataMgr.GetText(1002), wsd.x, wsd.y,wsd.level,flag,rolleId);
    }

    public void OnProfile(long roleId, long userId, net_pb.PBRss rss = null)
    {
        GameObject win = WorldUIMain.Instance.OpenWindows("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbute");
        RoleOtherAttrbute scout = win.GetComponent<RoleOtherAttrbute>();
		scout.InitOtherAttrbute(roleId, userId, true, true);
    }

    /// <summary>
    /// Closes the loading indicator and shows a single-button message when the reinforcement reply
    /// lists no grids. Any other reply is not handled here.
    /// </summary>
    public void OnReinForceCase(net_pb.S2CPlayerMaxReinforces ays)
    {
        LittleLoading.Close();
        if (ays.grids.Count == 0)
        {
            // 没有筑墙
            MessageCase msg = new MessageCase();
            msg.ShowSingleBtn(ExlDataMgr.GetText(2000084));
            return;
        }
    }

    #region 飞机飞
    /// <summary>
    /// Plane info captured by GetAplane and handed to the AirEffect created when the camera pan
    /// ends.
    /// </summary>
    net_pb.PBHavePlaneInfo air = new net_pb.PBHavePlaneInfo();
    /// <summary>
    /// Closes all panels, returns to the city if needed, and pans the city background to building
    /// id 7 over the duration returned with the target position. It then spawns the plane effect.
    /// During guide 23 of the matching guide type the effect is spawned at once and no finish
    /// callback is registered.
    /// </summary>
    public void GetAplane()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        air = Singleton<Game>.Instance.ClientRoleInfo.planeInfo ;
        if (isInWorld)
        {
            OnSceneChange();
        }
        float time = 0.5f;
        Vector3 target = CityMainBackgroupMgr.Instance.GetBackgroupLocalPosByBuildingId(7, out time);

        if (CityTP == null)
        {
            CityTP = CityMainBackgroupMgr.Instance.gameObject.GetComponent<TweenPosition>();
        }

        if (CityTP == null)
        {
            CityTP = CityMainBackgroupMgr.Instance.gameObject.AddComponent<TweenPosition>();
        }
        GameDebug.Log("准备领取飞机", "MyDebug=");
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 23 && UIGuideMgr.gettype())
        {
            GetAplaneMoveFinish();
        }
        else
        {
            tweenEvtList = new List<EventDelegate>();
            tweenEvtList.Add(new EventDelegate(GetAplaneMoveFinish));
            // The callback is kept in tweenEvtList so GetAplaneMoveFinish can remove exactly this
            // delegate; otherwise it would run again on later plays of the shared tween.
            CityTP.SetOnFinished(tweenEvtList[0]);
        }
        CityTP.from = CityMainBackgroupMgr.Instance.gameObject.transform.localPosition;
        CityTP.to = target;
        CityTP.duration = time;
        CityTP.ResetToBeginning();
        CityTP.PlayForward();
    }
    TweenPosition CityTP;
    List<EventDelegate> tweenEvtList;

    /// <summary>
    /// Removes the finish callback only in the path that registered it, then adds the AirEffect
    /// under CenterCityUI with the captured plane info.
    /// </summary>
    void GetAplaneMoveFinish()
    {
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 23 && UIGuideMgr.gettype())
        {

        }
        else
        {
            CityTP.RemoveOnFinished(tweenEvtList[0]);
        }

        GameObject objflyWin = GameAssetCache.LoadPrefab("Prefabs/Factory/AirEffect") as GameObject;
        GameObject flyIns = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, objflyWin);
        flyIns.GetComponent<AirEffect>().InitAirEffect(air);
        GameDebug.Log("领取飞机", "MyDebug=");
    }
    #endregion
    /// <summary>
    /// While a teleport is active, the first press cancels it by destroying it and does nothing
    /// else. The same rule applies to the other world buttons below.
    /// </summary>
    public void OnCollectList()
    {
        if (Worldteleport.Instance != null)
        {
            GameObject.Destroy(Worldteleport.Instance.gameObject);
            return;
        }
        WorldUIMain.Instance.OpenUIWindow("Prefabs/WorldUI/WorldCollectUI");
    }

    /// <summary>
    /// Opens the edit window for a saved position with the given coordinates and name.
    /// </summary>
    public void OnCollect(int x, int y, string name)
    {
        GameObject win = WorldUIMain.Instance.OpenWindows("Prefabs/WorldUI/WorldCollectEditUI");
        WorldCollectEditUI collect = win.GetComponent<WorldCollectEditUI>();
        collect.Init(x, y, name);
    }

    /// <summary>
    /// Follows the same formation count rule as DoWorldAttack, using the land's own resource and
    /// grid indices. The final flag passed is false.
    /// </summary>
    public void OnOccupy(WorldLandData data)
    {
        if (Game.DockMgr.WarShipFormation.Count > 1)
        {
            GameObject goe = WorldUIMain.Instance.OpenWindows("Prefabs/WorldUI/WorldArmSendFormationUI");
            WorldArmSendFormationUI comeIn = goe.GetComponent<WorldArmSendFormationUI>();
            comeIn.Init(data.res, data.xIndex, data.yIndex, 0, false);
        }

        if (Game.DockMgr.WarShipFormation.Count == 1)
        {
            GameObject go = WorldUIMain.Instance.OpenWindows("Prefabs/Dock/DockFormationInfo");
            DockFormationInfo tempWarShipFormation = go.GetComponent<DockFormationInfo>();
            tempWarShipFormation.InitSendArmy(data.res, data.xIndex, data.yIndex, 0, false);
            tempWarShipFormation.InitFormationInfo(Game.DockMgr.WarShipFormation[0], 1, true);
        }
    }

    void OnGotoMyPositionInWorld()
    {
        World.Instance.GotoMyPosition();
    }

    void OnGotoQiji()
    {
        if (Worldteleport.Instance != null)
        {
            GameObject.Destroy(Worldteleport.Instance.gameObject);
            return;
        }
        World.Instance.OnGotoQiji();
    }

    void OnSearch()
    {
        if (Worldteleport.Instance != null)
        {
            GameObject.Destroy(Worldteleport.Instance.gameObject);
            return;
        }
        GameObject win = WorldUIMain.Instance.OpenWindows("Prefabs/WorldUI/WorldSearchUI");
        WorldSearchUI search = win.GetComponent<WorldSearchUI>();
        search.Init(new WorldSearchUI.WorldSearchDel(GotoPositionByUnit), ExlDataMgr.GetText(1072));
    }

    /// <summary>
    /// Toggles the small map, using its clone name to tell whether it is open. Opening adds it
    /// under CenterCityUI, zooms the world out and hides the queue timer. Otherwise the popup is
    /// closed and the queue timer shown again.
    /// </summary>
    void OnLittleDiTu()
    {
        if (Worldteleport.Instance != null)
        {
            GameObject.Destroy(Worldteleport.Instance.gameObject);
            return;
        }
        bool temp = false;
        if (GameObject.Find("WorldLittleDiTuUI(Clone)") != null)
        {
            temp = true;
        }

        if (temp == false)
        {
            GameObject obj = GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldLittleDiTuUI") as GameObject;
            GameObject gocd1 = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, obj);
            World.Instance.ScaleSmaller();
            temp = true;
            if (Queuetime != null) Queuetime.gameObject.SetActive(false);
            return;
        }
        WorldUIMain.Instance.CloseUIWindow();
        temp = false;
        if (Queuetime != null) Queuetime.gameObject.SetActive(true);
    }
    /// <summary>
    /// Slides the HUD away or back and then inverts isWorldUIView. Hiding moves the top bar up 120,
    /// the bottom bar down 200 and the menu button up 73. Showing reverses all three. Enabling a
    /// tween after ResetToBeginning makes it play from the new start position.
    /// </summary>
    public void OnView()
    {
        if (Worldteleport.Instance != null)
        {
            GameObject.Destroy(Worldteleport.Instance.gameObject);
            return;
        }

        if (isWorldUIView)
        {
            if (tempWorldTopTween != null)
            {
                tempWorldTopTween.enabled = true;
                tempWorldTopTween.from = new Vector3(0, 0, 0);
                tempWorldTopTween.to = new Vector3(0f, 120f, 0f);
                tempWorldTopTween.ResetToBeginning();
            }
            if (tempBottomTween != null)
            {
                tempBottomTween.enabled = true;
                tempBottomTween.from = new Vector3(0, 0, 0);
                tempBottomTween.to = new Vector3(0, -200f, 0);
                tempBottomTween.ResetToBeginning();
            }
            if (tempViewBtnTween != null)
            {
                tempViewBtnTween.enabled = true;
                tempViewBtnTween.from = new Vector3(0, 0, 0);
                tempViewBtnTween.to = new Vector3(0f, 73f, 0f);
                tempViewBtnTween.ResetToBeginning();
            }
            if (Queuetime != null)
            {
                Queuetime.SetActive(false);
            }
            SetLittleDiTuPos(false);
        }
        else
        {
            if (tempWorldTopTween != null)
            {
                tempWorldTopTween.enabled = true;
                tempWorldTopTween.from = new Vector3(0f, 120f, 0f);
                tempWorldTopTween.to = new Vector3(0, 0, 0);
                tempWorldTopTween.ResetToBeginning();
            }
            if (tempBottomTween != null)
            {
                tempBottomTween.enabled = true;

                tempBottomTween.from = new Vector3(0, -200f, 0);
                tempBottomTween.to = new Vector3(0, 0, 0);
                tempBottomTween.ResetToBeginning();
            }
            if (tempViewBtnTween != null)
            {
                tempViewBtnTween.enabled = true;

                tempViewBtnTween.from = new Vector3(0f, 73f, 0f);
                tempViewBtnTween.to = new Vector3(0, 0, 0);
                tempViewBtnTween.ResetToBeginning();
            }
            // When the HUD comes back, the queue timer stays hidden if the small map is open,
            // because the small map has replaced it.
            if (GameObject.Find("WorldLittleDiTuUI(Clone)") != null)
            {

                if (Queuetime != null)
                {
                    Queuetime.SetActive(false);
                }
            }
            else
            {
                if (Queuetime != null)
                {
                    Queuetime.SetActive(true);
                }
            }
            SetLittleDiTuPos(true);
        }
        // The menu button stays active in both states so the player can toggle the HUD back.
        MenuView.SetActive(true);
        isWorldUIView = !isWorldUIView;

    }

    public void PanelTweenFinish()
    {
    }

    /// <summary>
    /// Tween finish callback. When the HUD is visible it snaps the bottom bar exactly to its home
    /// position.
    /// </summary>
    public void BottomPanelTweenFinish()
    {
        if (tempBottomTween != null && isWorldUIView)
        {
            tempBottomTween.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
    }
    /// <summary>
    /// Tells the small map, if open, which HUD layout it should align to.
    /// </summary>
    private void SetLittleDiTuPos(bool worldView)
    {
        GameObject go = GameObject.Find("WorldLittleDiTuUI(Clone)");
        if (go != null)
        {
            go.GetComponent<WorldLittleDiTuUI>().UpdatePosByWorldView(worldView);
        }
    }

    /// <summary>
    /// 世界状态下<->城市状态下
    /// </summary>
    public void ViewWorldPosition(int x, int y)
    {
        BottomUI.GetComponent<WorldBottomCity>().SetWorldPosition(x, y);
    }

    /// <summary>
    /// Handles the main scene button. It hides the go-home finger, cancels an active teleport if
    /// there is one, and otherwise switches scenes. With a panel open it switches directly; with
    /// none it starts the cloud transition.
    /// </summary>
    public void MoveCloud()
    {
        SetGoHomWeakGuide(false);
        if (Worldteleport.Instance != null)
        {
            GameObject.Destroy(Worldteleport.Instance.gameObject);
            return;
        }
        if (isUIPanelOpen)
        {
            OnSceneChange(null, false);
        }
        else
        {
            CloudTweenUI.CloudTweenBegin();
        }

        if (AjustQuest.Instance != null)
        {
            AjustQuest.Instance.CloseQuestFinger();
        }
    }

    /// <summary>
    /// Switches between city and world. data may be a List&lt;int&gt; holding state and clearstate;
    /// anything else, or a shorter list, makes both 0. If a panel is open, that panel is closed
    /// first, and a clearstate of 0 then stops there, so one press only closes panels. Going to the
    /// world stops early on state 2, and going to the city on state 1. Example: {0, 1} with a panel
    /// open closes it and still switches.
    /// </summary>
    public void OnSceneChange(object data = null, bool SetCameraSize = true)
    {
        int state = 0;
        int clearstate = 0;
        if (data != null)
        {
            try
            {
                List<int> ints = (List<int>)data;
                state = ints[0];
                clearstate = ints[1];
            }
            catch (Exception)
            {
                state = 0;
                clearstate = 0;
            }
        }

        // Currently in the city, so this branch sets up the world view.
        if (!isInWorld)
        {
            SetGoHomWeakGuide(false);
            if (isUIPanelOpen)
            {
                CloseAllUIPanel();
                isUIPanelOpen = false;
                chatui.setchatips(true);
                MainBtnSprite.spriteName = "SJ-huicheng_01";
                MainBtnSpr2.SetActive(true);
                HuiCheng.SetActive(true);
                if (clearstate == 0)
                {
                    return;
                }
            }
            if (state == 2)
            {
                return;
            }
            if (WorldInit.Instance != null)
            {
            WorldInit.Instance.obj_f1.SetActive(true);
            WorldInit.Instance.obj_f2.SetActive(true);
            }
            CloseUIWindow();

            TopWorldUI.SetActive(true);
            TopCityUI.SetActive(false);
            WorldBattleManager.Instance.ShowCityWorldPanelActive();

            BottomUI.GetComponent<WorldBottomCity>().SetWorldPositionState(true);
            BottomUI.GetComponent<WorldBottomCity>().AjustQuestView(false);
            WorldInit.Instance.MyWorldSceneMainObj.SetActive(true);
             World.Instance.DisplayWorld();
            WorldInit.Instance.My2DCitySceneMainObj.SetActive(false);
            MainBtnSprite.spriteName = "ZJM-map";
            MainBtnSpr2.SetActive(false);
            HuiCheng.SetActive(false);
            if (AjustQuest.Instance != null)
            {
                AjustQuest.Instance.HideThisFinger();
            }
            // Loaded with Resources.Load rather than GameAssetCache and played as background
            // music.
            AudioClip ac = Resources.Load("Musics/backmusic/worldbackmusic") as AudioClip;
            BackSoundMgr_bw.Instance.PlaySound_bw(ac, true);
            if (SetCameraSize)
            {
                // Skipped when called from Awake or from MoveCloud with a panel open, which pass
                // false.
                World.Instance.SetCameraSize();
            }

            if (FullScreenReward._instance != null)
            {
                FullScreenReward._instance.SetRewardBtnActive(false);
                FullScreenReward._instance.TableReset();
            }

            if (PaySPromptionReward.Instance != null)
            {
                PaySPromptionReward.Instance.SetBtnActive(false);
                PaySPromptionReward.Instance.TableReset();
            }

            if (Game.PirateMgr != null)
            {
                Game.PirateMgr.SendToGetPirates();
            }
        }
        else
        {
            // Currently in the world, so this branch sets up the city view.
            if (isUIPanelOpen)
            {
                CloseAllUIPanel();
                isUIPanelOpen = false;
                chatui.setchatips(true);
                MainBtnSprite.spriteName = "ZJM-map";
                MainBtnSpr2.SetActive(false);
                HuiCheng.SetActive(false);
                BottomUI.GetComponent<WorldBottomCity>().AjustQuestView(false);
                BottomUI.GetComponent<WorldBottomCity>().SetWorldPositionState(true);
                if (clearstate == 0)
                {
                    return;
                }
            }
            if (state == 1)
            {
                return;
            }

            CloseUIWindow();
            TopCityUI.SetActive(true);
            TopWorldUI.SetActive(false);
            // The battle panel refresh runs on entering the city only when isCityState is set.
            if (isCityState)
            {
                WorldBattleManager.Instance.ShowCityWorldPanelActive();
            }
            BottomUI.GetComponent<WorldBottomCity>().AjustQuestView(true);
            BottomUI.GetComponent<WorldBottomCity>().SetWorldPositionState(false);
            if (WorldInit.Instance != null)
            {
                WorldInit.Instance.My2DCitySceneMainObj.SetActive(true);
                WorldInit.Instance.MyWorldSceneMainObj.SetActive(false);
            }
            MainBtnSprite.spriteName = "SJ-huicheng_01";
            MainBtnSpr2.SetActive(false);
            HuiCheng.SetActive(true);
            if (AjustQuest.Instance != null)
            {
                AjustQuest.Instance.ShowThisFinger();
            }
            // Not sent during Awake, because no world has been entered yet at that point.
            if (!FristIN)
            {
                GameSendMsg.C2SQuitWorld();
            }

            AudioClip ac = Resources.Load("Musics/backmusic/citybackmusic") as AudioClip;
            BackSoundMgr_bw.Instance.PlaySound_bw(ac, true);
            
            if (SetCameraSize)
            {
                CityMainBackgroupMgr.Instance.SetCameraSize();
            }

            if (FullScreenReward._instance != null)
            {
                FullScreenReward._instance.SetRewardBtnActive(true);
                FullScreenReward._instance.TableReset();
            }
            if (PaySPromptionReward.Instance != null)
            {
                PaySPromptionReward.Instance.SetBtnActive(true);
                PaySPromptionReward.Instance.TableReset();
            }
        }
        // The flag is inverted only after a full switch. The early returns above leave it
        // unchanged, so the HUD stays in its previous mode.
        isInWorld = !isInWorld;
        if (!isInWorld)
        {
            JudgeIfGuideFix();
        }
        Game.C2CGuide();

        // The king id is requested once per instance, on the first entry into the world while
        // World exists.
        if (World.Instance != null)
        {
            if (isInWorld && !SendForKingID)
            {
                SendForKingID = true;
                GameSendMsg.GetKingID(World.Instance.ServerId);
            }
        }
    }

    /// <summary>
    /// Icons for watch tower states 1 to 5, the same state numbers
    /// OnUpdateCityEffectByWatchTowerState builds. Any other state returns null.
    /// </summary>
    static public Texture GetWatchTowerTx(int state)
    {
        if (state == 1)
        {
            return GameAssetCache.LoadTexture("Textures/CommonIcons/Attacked");
        }
        else if (state == 2)
        {
            return GameAssetCache.LoadTexture("Textures/CommonIcons/RssHelped");
        }
        else if (state == 3)
        {
            return GameAssetCache.LoadTexture("Textures/CommonIcons/Scouted");
        }
        else if (state == 4)
        {
            return GameAssetCache.LoadTexture("Textures/CommonIcons/Reinforced");
        }
        else if (state == 5)
        {
            return GameAssetCache.LoadTexture("Textures/CommonIcons/Track");
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// March icons. States 1, 9 and 11 share one icon, and so do 4 and 5. Unlisted states return
    /// null.
    /// </summary>
    static public Texture GetMarchTypeTx(int state)
    {
        if (state == 1 || state == 9 || state == 11)
        {
            return GameAssetCache.LoadTexture("Textures/CommonIcons/marching");
        }
        else if (state == 6)
        {
            return GameAssetCache.LoadTexture("Textures/CommonIcons/returning");
        }
        else if (state == 2)
        {
            return GameAssetCache.LoadTexture("Textures/CommonIcons/scouting");
        }
        else if (state == 3)
        {
            return GameAssetCache.LoadTexture("Textures/CommonIcons/trading");
        }
        else if (state == 4)
        {
            return GameAssetCache.LoadTexture("Textures/CommonIcons/encamping");
        }
        else if (state == 5)
        {
            return GameAssetCache.LoadTexture("Textures/CommonIcons/encamping");
        }
        else if (state == 7)
        {
            return GameAssetCache.LoadTexture("Textures/CommonIcons/war");
        }
        else if (state == 8)
        {
            return GameAssetCache.LoadTexture("Textures/CommonIcons/reinfocing");
        }
        else if (state == 10)
        {
            return GameAssetCache.LoadTexture("Textures/CommonIcons/wonder");
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Text for march states 1 to 8. Other states, including 9 to 11 which have icons, return an
    /// empty string.
    /// </summary>
    static public string GetMarchTypeName(int state)
    {
        if (state == 1)
        {
            return ExlDataMgr.GetText(1026);
        }
        else if (state == 6)
        {
            return ExlDataMgr.GetText(1031);
        }
        else if (state == 2)
        {
            return ExlDataMgr.GetText(1027);
        }
        else if (state == 3)
        {
            return ExlDataMgr.GetText(1028);
        }
        else if (state == 4)
        {
            return ExlDataMgr.GetText(1029);
        }
        else if (state == 5)
        {
            return ExlDataMgr.GetText(1030);
        }
        else if (state == 7)
        {
            return ExlDataMgr.GetText(1032);
        }
        else if (state == 8)
        {
            return ExlDataMgr.GetText(1033);
        }
        else
        {
            return string.Empty;
        }
    }
    /// <summary>
    /// Adds up the troop counts, for example 100 plus 250 gives 350. An empty list gives 0; a null
    /// list throws on enumeration.
    /// </summary>
    static public int GetTroopsNum(List<net_pb.PBIntKeyValue> troops)
    {
        int ct = 0;
        foreach (net_pb.PBIntKeyValue item in troops)
        {
            ct = ct + item.value;
        }
        return ct;
    }

    /// <summary>
    /// data must be a boxed int; any other type throws InvalidCastException on the cast.
    /// </summary>
    public void MarchSpeenUpProcess(object data, int itemId)
    {
        int num = (int)data;
        GameSendMsg.C2SMarchSpeedUp(num, itemId);
    }

    /// <summary>
    /// Sorts higher TroopRank first and breaks ties by ascending TroopID. A rank 3 troop comes
    /// before a rank 2 troop, and among equal ranks id 101 comes before 102. Both keys must exist
    /// in the troop table.
    /// </summary>
    int SortTroopList(net_pb.PBIntKeyValue info1, net_pb.PBIntKeyValue info2)
    {
        ExlRow row1 = ExlDataMgr.Troop.GetRowById(info1.key);
        ExlRow row2 = ExlDataMgr.Troop.GetRowById(info2.key);
        int Rank1 = (int)row1.GetRowField(ExlField_Troop.TroopRank);
        int Rank2 = (int)row2.GetRowField(ExlField_Troop.TroopRank);
        if (Rank1 < Rank2)
        {
            return 1;
        }
        else if (Rank1 > Rank2)
        {
            return -1;
        }
        else
        {
            int id1 = (int)row1.GetRowField(ExlField_Troop.TroopID);
            int id2 = (int)row2.GetRowField(ExlField_Troop.TroopID);
            if (id1 < id2)
            {
                return -1;
            }
            else if (id1 > id2)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Fills a generic popup with troop details. Hero rows are added only when heroLevel is above
    /// 0. The march type name is followed by the total count, then one line per troop type.
    /// </summary>
    public void ViewTroopInfo(List<net_pb.PBIntKeyValue> troops, int troopAction, int heroLevel, string heroName)
    {
        GameObject gocd = WorldUIMain.Instance.OpenUIWindow("Prefabs/CommonWindowPrefab/CmWinMainUI");
        CmWinMainUI winMain = gocd.GetComponent<CmWinMainUI>();
        winMain.SetTitle(ExlDataMgr.GetText(1041));
        //英雄
        if (heroLevel > 0)
        {
            winMain.SetCmWinKeyTwoCt(ExlDataMgr.GetText(1555), ExlDataMgr.GetText(1328));
            winMain.SetCmWinValTwoCt(heroName, heroLevel.ToString());
        }
        winMain.SetCmWinKeyOneCt(ExlDataMgr.GetText(1041) + " " + GetMarchTypeName(troopAction));
        winMain.SetCmWinValOneCt(GameCoinUtil.ToQianFenHaoString(GetTroopsNum(troops)));
        if (troops != null && troops.Count > 0)
        {
            winMain.SetCmWinKeyTwoCt(ExlDataMgr.GetText(1083), ExlDataMgr.GetText(1084));
            //排序
            troops.Sort(SortTroopList);
            foreach (net_pb.PBIntKeyValue item in troops)
            {
                int className = item.key;
                string type = ExlDataMgr.Troop.GetField(className, ExlField_Troop.TroopName).ToString();
                winMain.SetCmWinValTwoCtLineD(type, GameCoinUtil.ToQianFenHaoString(item.value));
            }
        }
    }

    /// <summary>
    /// Land type 3 opens nothing. Land types 12 to 24 inclusive open the info popup with its last
    /// flag true, and all other lands with false.
    /// </summary>
    public void ViewLandInfo(WorldLandData data)
    {
        if (data.Data != null && data.Data.landType == 3) return;

        if (data.Data != null && data.Data.landType >= 12 && data.Data.landType <= 24)
        {
            GameObject win = WorldUIMain.Instance.OpenUIWindow("Prefabs/WorldUI/WorldLandUIInfo");
            if (win == null) return;
            WorldLandUIInfo info = win.GetComponent<WorldLandUIInfo>();
            info.Init(data, this.gameObject, "King", true);
        }
        else
        {
            GameObject win = WorldUIMain.Instance.OpenUIWindow("Prefabs/WorldUI/WorldLandUIInfo");
            if (win == null) return;
            WorldLandUIInfo info = win.GetComponent<WorldLandUIInfo>();
            info.Init(data, this.gameObject, "King", false);
        }
    }

    /// <summary>
    /// Event handler for wonder march replies. It shows the reinforcing marches in a popup, unless
    /// that popup path is already open.
    /// </summary>
    public void WorldWonderViewArmyInfo(net_pb.S2CMarches info)
    {
        GameObject win = WorldUIMain.Instance.OpenUIWindow("Prefabs/WorldUI/WorldWonderViewArmyUI");
        if (win == null) return;
        WorldWonderViewArmyUI wonder = win.GetComponent<WorldWonderViewArmyUI>();
        wonder.PlayerReinforcesSuccess(info.marches);
    }

    public void WorldLandWonderInfo(net_pb.S2CWonderInfo info)
    {
        GameObject win = WorldUIMain.Instance.OpenUIWindow("Prefabs/WorldUI/WorldLandWonderUIInfo");
        if (win == null) return;
        WorldLandWonderUI wonder = win.GetComponent<WorldLandWonderUI>();
        wonder.Init(info);
        GameDebug.Log("点击奇迹", "MyDebug=");
    }

    public void WorldCityInfoLocal(WorldLandData data)
    {
        GameObject win = WorldUIMain.Instance.OpenUIWindow("Prefabs/WorldUI/WorldLandCityUIInfo");
        if (win == null) return;
        WorldLandCityUIInfo info = win.GetComponent<WorldLandCityUIInfo>();
        info.InitLocal(data);
    }

    public void WorldResInfoLocal(WorldLandData data)
    {
        GameObject win = WorldUIMain.Instance.OpenUIWindow("Prefabs/WorldUI/WorldLandResUIInfo");
        if (win == null) return;
        WorldLandResUIInfo info = win.GetComponent<WorldLandResUIInfo>();
        info.Init(data);
    }

    /// <summary>
    /// Moves the world camera to grid coordinates, entering the world first when in the city view.
    /// It then repositions dependent world objects and water, and blinks the land at that spot when
    /// it has a scene object.
    /// </summary>
    public void GotoPositionByUnit(int x, int y)
    {
        if (!WorldUIMain.Instance.isInWorld)
            WorldUIMain.Instance.OnSceneChange();//切换到世界场景

        World.Instance.GotoPositionByUnit(x, y);

        //计算目标位置单位
        WorldUnit pos = World.TransformUnitToLand(x, y);

        WorldInit.Instance.WorldUpdatePosByTarget.UpdatePosByTarget();
        WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();

        //播放内城闪烁方法效果
        WorldLandData data = World.Instance.GetWorldLandData(x, y);
        if (data != null && data.worldLandObj)
        {
            data.worldLandObj.SetBlinkEffect(x, y);
        }
    }

    /// <summary>
    /// Reads and sets the red effect's active state; the setter calls SetActive only when the value
    /// actually changes.
    /// </summary>
    public bool RedEffectActive
    {
        get { return RedEffect.gameObject.activeSelf; }
        set
        {
            if (RedEffect.gameObject.activeSelf != value)
            {
                RedEffect.gameObject.SetActive(value);
            }
        }
    }

    /// <summary>
    /// Building the weak guide applies to. StartWeakGuide shows a hint only when the guide row's
    /// BuildingID equals this value.
    /// </summary>
    public static int WeakGuideBuildingID = 0;
    /// <summary>
    /// Runs StartWeakGuide after 0.5 seconds through Invoke, which looks the method up by name, so
    /// renaming it breaks the delayed call.
    /// </summary>
    public void OpenWeakGuide()
    {
        Invoke("StartWeakGuide", 0.5f);
    }

    GameObject WeakGuideChild;
    GameObject WeakGuideObj;
    /// <summary>
    /// Points the weak guide at the button named in the guide row for the recommended quest.
    /// Nothing shows when there is no quest helper, an exit guide is running, the row's building
    /// does not match, or no object has that name. A single hint object is created once and then
    /// moved under each new target.
    /// </summary>
    private void StartWeakGuide()
    {
        HideWeakGuide();
        if (AjustQuest.Instance == null)
            return;


        if (UIGuideMgr.Instance != null && (UIGuideMgr.Instance.ISGuideforExit()))
        {
            return;
        }

        int weakID = ExlField_EmpireQuest.GetWeakGuideID(AjustQuest.Instance.RecommonedID);
        ExlRow row = ExlDataMgr.WeakGuide.GetRowById(weakID);
        if (row != null && (int)row.GetRowField(ExlField_WeakGuide.BuildingID) == WeakGuideBuildingID)
        {
            string BtnString = row.GetRowField(ExlField_WeakGuide.Target).ToString();
            GameObject go = GameObject.Find(BtnString);
            if (go != null)
            {
                if (WeakGuideObj == null)
                {
                    if (WeakGuideChild == null)
                    {
                        WeakGuideChild = GameAssetCache.LoadPrefab("Prefabs/FreshmanGuide/WeakGuide") as GameObject;
                    }
                    if (WeakGuideChild != null)
                    {
                        WeakGuideObj = NGUITools.AddChild(go, WeakGuideChild);
                    }
                }
                else
                {
                    WeakGuideObj.SetActive(true);
                    // Reparenting and zeroing the local position puts the reused hint on the new
                    // button.
                    WeakGuideObj.transform.parent = go.transform;
                    WeakGuideObj.transform.localPosition = Vector3.zero;
                }
                if (WeakGuideObj != null)
                {
                    WeakGuide wk = WeakGuideObj.GetComponent<WeakGuide>();
                    if (wk != null)
                        wk.InitWeakGuide(row);
                }
            }
        }
    }

    /// <summary>
    /// Deactivates the hint but keeps it, so StartWeakGuide can reuse it.
    /// </summary>
    public void HideWeakGuide()
    {
        if (WeakGuideObj != null)
        {
            WeakGuideObj.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the hint only when it is currently attached to the object named 4UpBtn.
    /// </summary>
    public void HideForUpAirFactury()
    {
        if (WeakGuideObj != null
            && WeakGuideObj.transform.parent.gameObject.name == "4UpBtn")
        {
            HideWeakGuide();
        }
    }

    /// <summary>
    /// Hides the hint only when it is currently attached to the object named ArichipBtn.
    /// </summary>
    public void HideForChip()
    {
        if (WeakGuideObj != null
            && WeakGuideObj.transform.parent.gameObject.name == "ArichipBtn")
        {
            HideWeakGuide();
        }
    }
}
