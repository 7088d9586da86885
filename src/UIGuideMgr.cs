/*
 * Runs the step-by-step tutorial in the city and world UI, driven by rows of the Guide and
 * GuideDetail tables. Guide events from Game reach FreshmanGuide. It either continues from the
 * stored row thisline through judgeType or, when no row is stored, closes out the current guide.
 * judgeType records the target in ToGuideID and ToGuideIDDetail and clears away conflicting UI. It
 * then calls Guide at once or after the row's Delay through Invoke, and Guide passes those fields
 * to judgeType2, which sends C2SAddNewGuide and dispatches on the row's DetailType to a dialog,
 * finger, camera tween, pirate, tip or building handler. The static ifGuide flag, Box, Box2,
 * Finger and GuideMM together mark a running guide, and ISGuideforExit reads all of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGuideMgr : MonoBehaviour
{
	/// <summary>
	/// Activated by most step handlers while a step is on screen and deactivated when a guide
	/// closes; ISGuideforExit treats an active Box as a guide in progress.
	/// </summary>
	public GameObject Box;
    public GameObject Box2;
	/// <summary>
	/// Dialog instance built from MMChild under CenterCityUI; ShowGuideMM adds a new one on every
	/// call, while the other step handlers only hide it.
	/// </summary>
	public GameObject GuideMM;
	/// <summary>
	/// Guide currently shown; written by judgeType2 (and by judgeType for guide 37), and read by
	/// FreshmanGuide to decide which guide to close.
	/// </summary>
	public int GuideId;
	
	/// <summary>
	/// Detail row of the previous step; judgeType2 reads it for the server report before
	/// overwriting it with the new ID.
	/// </summary>
	public int GuidetailID;

	private GameObject Finger;
	private GameObject FingerPrefab;

	/// <summary>
	/// Row of the step on screen when that row has a successor (Next != -1), otherwise null;
	/// FreshmanGuide continues from it on the next guide event.
	/// </summary>
	public ExlRow thisline;
	/// <summary>
	/// Set by JudgeShowMM when the pending step has DetailType 1; while true, FreshmanGuide ignores
	/// guide events.
	/// </summary>
	public bool isShowMM;

	public int TextGuideID;// 记录 一个bg 上已经显示的 guideid 
	public int TextGuideDetailID;
	

	/// <summary>
	/// Static handle assigned in Awake; other code in this class reads Instance.GuidetailID through
	/// it.
	/// </summary>
	public static UIGuideMgr Instance;

    /// <summary>
    /// Armed by Scale and Move and cleared by Callback, so only the first tween completion after
    /// arming advances the guide; a second completion finds it false and does nothing.
    /// </summary>
    private bool send = true;
    /// <summary>
    /// Static so gettype can read it without an instance; true from judgeType until settype(false),
    /// and Awake resets it so a new manager does not inherit a stale value.
    /// </summary>
    private static bool ifGuide = false;

    private bool InitGameBeginedGuide = false;// 进入游戏后第一次启动引导

    private GameObject MMChild;
    /// <summary>
    /// Set when the city was grayed for guide 1; guide 2 then restores colour, and
    /// PrepareToShowGuideMM waits 4 seconds before showing the dialog.
    /// </summary>
    private bool TrunGrayed;
    /// <summary>
    /// Recommended quest captured in Start; judgeType refreshes it before checking guide 1 again.
    /// </summary>
    private int CommondQuestID;
    [HideInInspector]
    public bool GuideForGotoSeeBattle;
    private int PiratemarchId;
    /// <summary>
    /// Pending target written by judgeType and consumed by Guide when its timer fires; a detail of
    /// 0 means start from the guide's first detail row.
    /// </summary>
    private int ToGuideID;
    private int ToGuideIDDetail;

    void Awake()
    {
        Instance = this;
		thisline = null;
        ifGuide = false;
        send = true;
		// Prefabs are loaded once here and instantiated on demand by ShowFinger and ShowGuideMM.
		FingerPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/FreshmanGuide/GuideFinger");
		MMChild = (GameObject)GameAssetCache.LoadPrefab("Prefabs/FreshmanGuide/GuideFreshman");
		Box.SetActive(false);
        Box2.SetActive(false);
        EnterGameLoading.Open();// 等待场景初始化， 进行引导

		GuideForGotoSeeBattle = false;
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable so that a disabled manager stops receiving guide
        // events and is not left subscribed.
        Singleton<Game>.Instance.Guide += this.FreshmanGuide;
    }

	void OnDisable()
	{
        Singleton<Game>.Instance.Guide -= this.FreshmanGuide;
	}

	// Use this for initialization
	void Start ()
	{
		// Sets up guide 1 at load when four checks all pass: the recommended quest is 1004, guide
		// 1 has not happened, the power plant is at level 0 and the config is ready. The setup is
		// the same gray city, hidden UI and box height that judgeType2 applies to guide 1 at
		// detail 0.
		CommondQuestID=Game.QuestMgr.GetRecommonedQuestId();
		if (CommondQuestID == 1004 && !Game.FreshmanGuideMgr.ifHappendByID(1) && Game.CityMgr.BuildLevel(BuildingType.PowerPlant) == 0
			&& GamePlayerConfig.Guide == (int)GuideState.e_Ready)
		{
			if (GameFps.GetInstance() != null)
			{
				// Sent only when a GameFps instance exists.
				GameSendMsg.C2SAddNewGuide(-1, 6);
				GameFps.GetInstance().logPost(21);
			}
			SetBackGray();
			SetUpEffectForBShip();
			SetUI(false);
            TrunGrayed = true;
            Box.SetActive(true);
            CityMainBackgroupMgr.Instance.SetBoxHeight(416f);
		}
		
	    // Asks FreshmanGuideMgr to evaluate each trigger type once at start; Update repeats the
	    // same sequence after the game scene reports it has been entered.
	    Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.ENTER_HALL);
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.AFTER_GRADE);
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.FINISH_QUEST);
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.ACCEPT_QUEST);
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.IS_UPGRADING);
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.VIP_Level);
	}
	
	// Update is called once per frame
	void Update () 
	{
	    {
            // One-shot re-check: InitGameBeginedGuide makes the trigger sequence run only on the
            // first frame where EnteredGameScene is true.
            if (Game.FreshmanGuideMgr.EnteredGameScene)
            {
                if (!InitGameBeginedGuide)
                {
					Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.ENTER_HALL);
					Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.AFTER_GRADE);
                    Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.FINISH_QUEST);
                    Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.ACCEPT_QUEST);
                    Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.IS_UPGRADING);
                    Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.VIP_Level);
                    InitGameBeginedGuide = true;
                }
            }

		}
	}

    // 需要引导的类型
	public static bool gettype()
	{
		return ifGuide;
	}

	/// <summary>
	/// Also sets the static flag; when turned on, any MessageBoxMgr under this object is cancelled
	/// so it does not stay open over the guide.
	/// </summary>
	public void settype(bool type)
	{
        ifGuide = type;

	    if (type)
	    {
	        MessageBoxMgr MB = gameObject.transform.gameObject.GetComponentInChildren<MessageBoxMgr>();
            if (MB != null)
                MB.OnClickCancel2();

            GameDebug.Log("再引导中", "MyDebug=");
	    }
	}

	// 主方法： 通过idcommad 走入
	// 设置类型成功
	private void FreshmanGuide()
	{
		// Handler for Game.Guide. Events are ignored while a dialog step is pending. With a stored
		// row, the next step is judgeType(row.Guide, row.Next), so a row with Guide 3 and Next 57
		// becomes judgeType(3, 57).
		if (Instance == null)
			Instance = this;

        if (isShowMM == false)
        {
            if (thisline != null && thisline.FieldList != null)
                judgeType((int)thisline.GetRowField(ExlField_GuideDetail.Guide), (int)thisline.GetRowField(ExlField_GuideDetail.Next));
            else
            {
                // && binds tighter than ||, so guide 4 closes even when ifGuide is false, while
                // the other listed guides close only when ifGuide is true. Closing hides both
                // boxes and the finger, records the guide with AddGuide(GuideId, -1) and evaluates
                // the next trigger type.
                if (GuideId == 4 || ifGuide == true && (GuideId == 1 || GuideId == 3 || GuideId == 4 || GuideId == 5 || GuideId == 7
                                                        || GuideId == 8 || GuideId == 21))
                {

                    GUIDebugger.AddDebugString("时间队列自动走完 结束了！: " + GuideId);
                    Box.SetActive(false);
                    settype(false);
                    Box2.SetActive(false);
                    CloseFinger();
                    Game.FreshmanGuideMgr.AddGuide(GuideId, -1);
                    Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
                }
            }

        }
	}

	// 重构 FreshmanGuide  重写判定条件
	public void judgeType(int guideid, int ID = 0)
	{
        // Validates and schedules a step. Early returns skip setting ifGuide, so rejected calls
        // leave the running state untouched.
        GameDebug.Log(guideid + ":" + ID, "MyDebug=");

		GuideForGotoSeeBattle=false;

        // A repeated start request (detail 0) for the guide that is already pending is dropped;
        // guide 1 is exempt from this filter.
        if (ToGuideID == guideid && ToGuideIDDetail == ID && ID == 0 && guideid > 1)
            return;

        //接任务提示
        if (guideid == 37)
        {
            // Guide 37 only records the id and raises GuideForGotoSeeBattle; it touches no UI and
            // does not set ifGuide.
            GuideId = guideid;
            GuideForGotoSeeBattle = true;
            return;
        }

		// Guide 1 is refused at its start when Start captured quest 1004 and the power plant
		// already has a level.
		if (CommondQuestID == 1004 && ID == 0 && guideid == 1)//临时修改
		{
		    CommondQuestID = Game.QuestMgr.GetRecommonedQuestId();

		    if (Game.CityMgr.BuildLevel(BuildingType.PowerPlant) > 0)
		    {
		        GUIDebugger.AddDebugString("任务出错了！");
		        return;
		    }
		}

        if (AjustQuest.Instance != null)
        {
            AjustQuest.Instance.ShowQuest();
        }

		WorldUIMain.Instance.HideWeakGuide();

        ifGuide = true;
		ToGuideID=guideid;

        // Steps of guide 8 other than its last detail need AjustQuest to accept the guide content.
        // Otherwise guide 8 is ended and nothing is scheduled, with ToGuideID already updated but
        // ToGuideIDDetail still holding its old value.
        if (ToGuideID == 8 && AjustQuest.Instance != null && ID != ExlField_GuideDetail.getLastGuideDetail(8))
        {
            if (AjustQuest.Instance.SetContentForGuide() == false)
            {
                Game.FreshmanGuideMgr.EndGuide(8);//取消
                return;
            }
        }

		ToGuideIDDetail = ID;
		// At the start of a guide, weak hints and battle hints are cleared, AirEffect is pressed,
		// and the CV success and alliance join windows are destroyed if present.
		if (ToGuideIDDetail == 0)
		{
			WorldUIMain.Instance.SetGoHomWeakGuide(false);
			WorldUIMain.Instance.SetBattleGuideFalse();

            if (AirEffect.Instance != null)
            {
                AirEffect.Instance.PressDown2();
            }
			
		    if (CVGetSuccessUI.Instance != null && CVGetSuccessUI.Instance.gameObject != null)
            {
		        Destroy(CVGetSuccessUI.Instance.gameObject);
		    }
			
            if (AllianceJoinTipUI.Instance != null && AllianceJoinTipUI.Instance.gameObject != null)
            {
		        Destroy(AllianceJoinTipUI.Instance.gameObject);
		    }
		}

		MessageBoxMgr MB = gameObject.transform.gameObject.GetComponentInChildren<MessageBoxMgr>();
		if(MB!=null)
			MB.OnClickCancel2();
        
        // Opened now and closed by judgeType2 when the step actually runs, so it spans the Invoke
        // delay.
        BackPanel.Open();

        AjustQuest.Instance.HideThisFinger();
        PriateFinger.ClosePirateFinger();

		// Must follow the assignments to ToGuideID and ToGuideIDDetail, since JudgeShowMM reads
		// them to set isShowMM before the delay starts.
		JudgeShowMM();

        // At a guide's start, guide 1 runs synchronously while the others wait for the Delay of
        // their first detail row; for example, a Delay of 1.5 gives Invoke("Guide", 1.5).
        if (ID == 0)//是 0 走这
        {
			
			
	        if (guideid == 1)
	        {
                Guide();
	        }
	        else
	        {
	            float delaytime =
	                (float) ExlDataMgr.GuideDetail.GetRowById(ExlField_GuideDetail.getFristGuideDetail(guideid)).GetRowField(
	                    ExlField_GuideDetail.Delay);
                if (Instance != null)
                {
	                // Invoke looks the method up by name, so renaming Guide breaks this call
	                // without a compile error.
	                Invoke("Guide", delaytime);
	            }
	        }
        }
		else
		{       
		    // Later steps use their own row's Delay; 0 runs the step synchronously inside this
		    // call.
		    float delaytime = (float)ExlDataMgr.GuideDetail.GetRowById(ID).GetRowField(ExlField_GuideDetail.Delay);
               if (delaytime == 0)
               {
                   Guide();
               }
               else
               {
                   Invoke("Guide", delaytime);      
               }
	    } 
	}
    /// <summary>
    /// Uses the same row that judgeType2 will use (the first detail when the detail is 0); a
    /// missing row leaves isShowMM unchanged.
    /// </summary>
    private void JudgeShowMM()
    {
        ExlRow line = null;
        if (ToGuideIDDetail == 0)
            line = ExlDataMgr.GuideDetail.GetRowById(ExlField_GuideDetail.getFristGuideDetail(ToGuideID));
        else
            line = ExlDataMgr.GuideDetail.GetRowById(ToGuideIDDetail);
        if (line != null)
        {
            int nextdetail = (int)line.GetRowField(ExlField_GuideDetail.DetailType);
            if (nextdetail == 1)
            {
                isShowMM = true;
            }
            else
            {
                isShowMM = false;
            }
        }
    }

	/// <summary>
	/// Parameterless so Invoke can call it; it reads the pending fields when the timer fires, so a
	/// later judgeType call made before then changes which step runs.
	/// </summary>
	private void Guide()
	{
		judgeType2(ToGuideID,ToGuideIDDetail);
	}

    GameObject Ob1, Ob2, Ob3;

	/// <summary>
	/// Runs the pending step: resets tips, reports progress, applies the gray and colour
	/// transitions for guides 1 and 2, then shows the row through the handler matching its
	/// DetailType.
	/// </summary>
	private void judgeType2(int guideid, int ID = 0)
	{
	    DesTipMgr.CloseTip();
        GUIDebugger.AddDebugString("正在引导\t\t" + guideid + "\t\t" + ID);
        GuideId = guideid;
        BackPanel.Close();
	  
		// Steps whose button column names one of these two buttons first return to the world UI
		// view: the teleport object is destroyed, the view is switched, panels are closed and the
		// mini map is removed.
		if(ExlField_GuideDetail.GetBtnsByID(ID)=="4AllianceBtn" || ExlField_GuideDetail.GetBtnsByID(ID)=="1questBtn")
		{
			if(Worldteleport.Instance!=null)
			{
				Destroy(Worldteleport.Instance.gameObject);
				Worldteleport.Instance=null;
			}
			
			if (!WorldUIMain.Instance.isWorldUIView)
			{
				WorldUIMain.Instance.OnView();
			}
			WorldUIMain.Instance.CloseAllUIPanel();
			if(WorldLittleDiTuUI.Instance!=null)
			{
				WorldLittleDiTuUI.Instance.Destroy();
			}
		}

        // Reports the step being left rather than the new one. With no previous detail nothing is
        // sent for a guide start, and the guide's first detail is sent otherwise. With a previous
        // detail, that detail is raised to at least the first detail before sending; for example,
        // a first detail of 40 and a GuidetailID of 38 sends 40.
        if (ID == 0 && GuidetailID == 0)
        {
        }
        else if (ID != 0 && GuidetailID == 0)
        {
            GameSendMsg.C2SAddNewGuide(GuideId, ExlField_GuideDetail.getFristGuideDetail(GuideId));
        }
        else
        {
            int fristGuideForThis = ExlField_GuideDetail.getFristGuideDetail(GuideId);
            if (fristGuideForThis > GuidetailID)
            {
                GuidetailID = fristGuideForThis;
            }
            GameSendMsg.C2SAddNewGuide(GuideId, GuidetailID);
        }

        // Looks at the row just before ID (row -1 when ID is 0); unless its Param_1 is QuestBG,
        // the quest finger is closed.
        if (ExlDataMgr.GuideDetail.GetRowById(ID - 1) != null)
        {
            if (ExlDataMgr.GuideDetail.GetRowById(ID - 1).GetRowField(ExlField_GuideDetail.Param_1).ToString() !=
                "QuestBG")
            {
                AjustQuest.Instance.CloseQuestFinger();
            }
        }
        GuidetailID = ID;

        if (ToGuideID == 24 || ToGuideID == 25)
        {
            if (ToGuideIDDetail == 0 && AirEffect.Instance != null)
            {
                AirEffect.Instance.PressDown2();
            }
        }

        // Guide 1 at its start grays the city and hides the main UI. Guide 2 at its start, after
        // that gray-out, slides the UI back in, plays a sound and moves grayscale from the city to
        // the UI; SetBackColored clears the UI gray 3 seconds later.
        if ((guideid == 1) && ID == 0)
        {
			SetBackGray();
			SetUpEffectForBShip();
			SetUI(false);
            TrunGrayed = true;
            CityMainBackgroupMgr.Instance.SetBoxHeight(416f);
			
		}
        if ((guideid == 2) && ID == 0 && TrunGrayed)
		{
            Invoke("SetBackColored", 3);
            ShowUI();
            PlayElectSound();
            ScreenEffectCtrl.Instance.CityGrayscalecActive = false;
            ScreenEffectCtrl.Instance.UIGrayscalecActive = true;
            CityMainBackgroupMgr.Instance.SetBoxHeight(440f);
		}
		
		// Detail row 14 replays the battleship factory effect after 2 seconds.
		if(ID == 14)
		{
			Invoke("SetUpEffectForBShip", 2);
		}
		
		// Any guide start whose TouchType is not VIP_Level returns to the world UI view; if the
		// guide's EnterCity is 1, ChangeScene also leaves the world map.
		if (ID == 0 && (int) ExlDataMgr.Guide.GetRowById(guideid).GetRowField(ExlField_Guide.TouchType) != (int)GuideTouchTypeEnum.VIP_Level)
		{
			if (Worldteleport.Instance != null)
			{
				Destroy(Worldteleport.Instance.gameObject);
				Worldteleport.Instance = null;
			}

			if (!WorldUIMain.Instance.isWorldUIView)
			{
				WorldUIMain.Instance.OnView();
			}
			WorldUIMain.Instance.CloseAllUIPanel();
			if (WorldLittleDiTuUI.Instance != null)
			{
				WorldLittleDiTuUI.Instance.Destroy();
			}
			if ((int) ExlDataMgr.Guide.GetRowById(guideid).GetRowField(ExlField_Guide.EnterCity) == 1)
			{
				ChangeScene();
			}
		}

        ExlRow line = null;
        if (ID == 0)
        {
            line = ExlDataMgr.GuideDetail.GetRowById(ExlField_GuideDetail.getFristGuideDetail(GuideId));
        }
        else
        {
            line = ExlDataMgr.GuideDetail.GetRowById(ID);
        }
		if (line != null)
		{
			// A StartSound of "0" means no sound; dialog steps (DetailType 1) do not play it here.
			string sound = line.GetRowField(ExlField_GuideDetail.StartSound).ToString();
			int nextdetail = (int)line.GetRowField(ExlField_GuideDetail.DetailType);
			if (sound != "0" && nextdetail != 1)
			{
                AudioClip Clip = (AudioClip)GameAssetCache.LoadAudioClip(sound);
				if (Clip != null)
				{
					BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(Clip);
				}
			}

			// The row must belong to this guide and, when a detail is given, carry that ID;
			// otherwise no handler runs. thisline is cleared on a last step (Next == -1) so that
			// the next guide event closes the guide.
			if ((int)line.GetRowField(ExlField_GuideDetail.Guide) == guideid && ((ID != 0
                 && (int)line.GetRowField(ExlField_GuideDetail.ID) == ID) || ID == 0))
			{
				if ((int)line.GetRowField(ExlField_GuideDetail.Next) == -1)
				{
					thisline = null;
				}
				else
				{
					thisline = line;
				}
				// DetailType dispatch: 1 is a dialog (guide 2's start goes through the delayed
				// path), values up to 7 plus 10 and 11 show a finger, 8 and 9 tween the camera, 12
				// finds a pirate, 15 is the wanted pirate, 13 is a special prefab, 14 is the
				// player's position and 20 opens a building. Any other value only updates state.
				if (nextdetail == 1)
				{
				    if (guideid == 2 && ID == 0)
				    {
				        PrepareToShowGuideMM(line);
				    }
				    else
				    {
                        ShowGuideMM(line);
				    }


				}
				else if (nextdetail <= 7 || nextdetail == 10 || nextdetail == 11)
				{
					// For guide 21 on a SpeedUpBtn row that has a following row, Game.C2CGuide is
					// called instead of showing the finger when AllianceState is false.
					if(GuideId==21 && ExlDataMgr.GuideDetail.GetRowById(GuidetailID)!=null 
					   && ExlDataMgr.GuideDetail.GetRowById(GuidetailID+1)!=null
					   && ExlDataMgr.GuideDetail.GetRowById(GuidetailID).GetRowField(ExlField_GuideDetail.Param_1).ToString()=="SpeedUpBtn"
					   && ExlDataMgr.GuideDetail.GetRowById(GuidetailID).GetRowField(ExlField_GuideDetail.Param_1).ToString()=="SpeedUpBtn")
					{
							if(!Game.AlliancesMgr.AllianceState)
							{
							Game.C2CGuide();
							return;
							}
					}
					ShowFinger(line);
				}
				else if (nextdetail == 8 || nextdetail == 9)
				{
					ShowMove(line, nextdetail);
				}
				else if (nextdetail == 12)
				{
					FindPirate(line);
				}
				else if (nextdetail == 15)
				{
					WantedPirate(line);
				}
				else if (nextdetail == 13)
				{
					SpecialDeal(line);
				}
				else if (nextdetail == 14)
				{
					GoToMyPosition(line);
				}
				else if (nextdetail == 20)
				{
					if (Worldteleport.Instance != null)
					{
						Destroy(Worldteleport.Instance.gameObject);
						Worldteleport.Instance=null;
					}
					
					if (!WorldUIMain.Instance.isWorldUIView)
					{
						WorldUIMain.Instance.OnView();
					}
					WorldUIMain.Instance.CloseAllUIPanel();
					if(WorldLittleDiTuUI.Instance!=null)
					{
						WorldLittleDiTuUI.Instance.Destroy();
					}
					OpenBuilding(line);
				}

                return;
			}
		}
	}

    private void SetUI(bool temp)
    {
		 if (WorldUIMain.Instance != null)
		 {
			 WorldUIMain.Instance.BottomUI.SetActive(temp);
			 
		     WorldUIMain.Instance.TopRight.SetActive(temp);
			 
			 WorldUIMain.Instance.TopCityUI.SetActive(temp);
		 }
    }
    
   
  
    private void PlayElectSound()
    {
        AudioClip Clip = (AudioClip)GameAssetCache.LoadAudioClip("Musics/gnmusic/GongNeng/JiDiYouDian");
		if (Clip != null)
		{
			BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(Clip);
		}
    }
	
    /// <summary>
    /// Sets each tween to slide in from its offset (bottom 260 below, top 300 above, right 100
    /// across) to the origin after 1 second. ResetToBeginning is needed so the tweens replay from
    /// their start even if they have run before.
    /// </summary>
    private void ShowUI()
    {
        if (WorldUIMain.Instance != null)
        {
            TweenPosition ToMoveBottom = WorldUIMain.Instance.ToMoveBottom.GetComponent<TweenPosition>();
            TweenPosition ToMoveTop = WorldUIMain.Instance.ToMoveTop.GetComponent<TweenPosition>();
            TweenPosition ToMoveRight = WorldUIMain.Instance.ToMoveRight.GetComponent<TweenPosition>();


            ToMoveBottom.from = new Vector3(0f, -260f, 0f);
            ToMoveTop.from = new Vector3(0f, 300, 0f);
            ToMoveRight.from = new Vector3(100f, 0f, 0f);
            ToMoveBottom.to = new Vector3(0f, 0f, 0f);
            ToMoveTop.to = new Vector3(0f, 0f, 0f);
            ToMoveRight.to = new Vector3(0f, 0f, 0f);

            ToMoveBottom.delay = 1.0f;
            ToMoveTop.delay = 1.0f;
            ToMoveRight.delay = 1.0f;

            ToMoveBottom.ResetToBeginning();
            ToMoveTop.ResetToBeginning();
            ToMoveRight.ResetToBeginning();

            ToMoveBottom.PlayForward();
            ToMoveTop.PlayForward();
            ToMoveRight.PlayForward();

			SetUI(true);
        }
    }
   
    /// <summary>
    /// Plays the upgrade effect on the first BattleshipFactory found and stops there; an empty or
    /// missing building list does nothing.
    /// </summary>
    private void SetUpEffectForBShip()
    {
        Dictionary<int, CityBuildingMgr> BuildingList = CityMainManager.Instance.BuildingList;

        if (BuildingList == null || BuildingList.Count == 0)
            return;

        foreach (CityBuildingMgr item in BuildingList.Values)
        {
            if (item == null)
                continue;
            if (item.BuildingInfo.type == (int)BuildingType.BattleshipFactory)
            {
                item.UpgradeEffectForBattleshipFactory();
                break;
            }
        }
    }

    private void SetBackGray()
    {
		ScreenEffectCtrl.Instance.CityGrayscalecActive = true;
        
    }
	
    /// <summary>
    /// Invoked 3 seconds after the guide 2 transition; it clears the UI grayscale and sends its own
    /// progress message.
    /// </summary>
    private void SetBackColored()
    {
        GameSendMsg.C2SAddNewGuide(-1, 10);
		ScreenEffectCtrl.Instance.UIGrayscalecActive = false;
    }

    /// <summary>
    /// Stores the row in MMline because Invoke cannot pass arguments; TOShowGuideMM reads it when
    /// the timer fires.
    /// </summary>
    private void PrepareToShowGuideMM(ExlRow line)
    {
        Box.SetActive(true);
        MMline = line;
        if (TrunGrayed)
        {
            Invoke("TOShowGuideMM", 4);
        }
        else
        {
           TOShowGuideMM();
        }
       
    }

    private void TOShowGuideMM()
    {
        if (MMline != null)
        {
            ShowGuideMM(MMline);
        }
    }
	/// <summary>
	/// Destroys the finger and adds a fresh dialog on every call; when a dialog is already
	/// referenced, CloseWindows runs before the new one is added.
	/// </summary>
	private void ShowGuideMM(ExlRow line)
	{
        Box.SetActive(true);
		if (Finger != null)
		{
			Destroy(Finger);
			Finger = null;
		}
        if (GuideMM == null)
        {
            GuideMM = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, MMChild);
        }
        else
        {
            WorldUIMain.Instance.CloseWindows();

            GuideMM = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, MMChild);
        }
		MessageBoxMgr MB=gameObject.transform.gameObject.GetComponentInChildren<MessageBoxMgr>();
		
		if(MB!=null)
			MB.OnClickCancel2();
     
		// Show, then InitGuide with the row, then activation of the object, in that order.
		FreshmanGuide FG = GuideMM.GetComponent<FreshmanGuide>();
		FG.Show();
		FG.InitGuide(line);
		FG.gameObject.SetActive(true);
	}
	
    /// <summary>
    /// Reuses the existing finger instance, creating it only when none exists, and hides the dialog
    /// rather than destroying it.
    /// </summary>
    private void ShowFinger(ExlRow line)
    {
        Box.SetActive(true);
		if (GuideMM != null)
		{
			FreshmanGuide FG = GuideMM.GetComponent<FreshmanGuide>();
			FG.Hide();
		}

		if (Finger == null)
		{
			Finger = NGUITools.AddChild(gameObject, FingerPrefab);
		}
	  
        MessageBoxMgr MB=gameObject.transform.gameObject.GetComponentInChildren<MessageBoxMgr>();
       
		if(MB!=null)
			MB.OnClickCancel2();

        GuideFinger GF = Finger.GetComponent<GuideFinger>();

        GF.InitGuideFinger(line);
    }
	
    /// <summary>
    /// Param_1 holds '!'-separated parts, the first for scale and the second for position, and
    /// Param_2 holds the duration shared by both. For example, "1.2,0.8!100,-50" with "0.5" tweens
    /// the scale with 1.2 and 0.8 and moves to (100, -50, 100), each over 0.5 seconds.
    /// </summary>
    private void ShowMove(ExlRow line, int type)
    {
        Box.SetActive(true);
		if (Finger != null)
		{
			Destroy(Finger);
			Finger = null;
		}
        if (GuideMM != null)
        {
            FreshmanGuide FG = GuideMM.GetComponent<FreshmanGuide>();
            FG.Hide();
        }
		Scale(line);
		Move(line);
    }

    ExlRow MMline;
    /// <summary>
    /// Row of the last camera move; Callback checks it together with thisline to decide between
    /// C2CGuide and the next trigger.
    /// </summary>
    ExlRow Moveline;
    public void CloseFinger()
    {
        if (Finger != null)
        {
            Destroy(Finger);
            Finger = null;
        }
    }
    TweenPosition CityTP;
    TweenScale CityTS;
    /// <summary>
    /// Rebuilt by each PlayCityTween call; element 0 wraps Callback, and Callback removes it from
    /// CityTP after the tween finishes.
    /// </summary>
    List<EventDelegate> tweenEvtList;

    private void Scale(ExlRow line)
    {

        // A Param_2 that is not a number makes float.Parse throw, and the step stops here.
        float duration = float.Parse(line.GetRowField(ExlField_GuideDetail.Param_2).ToString());
        string[] endx = (line.GetRowField(ExlField_GuideDetail.Param_1).ToString()).Split(new char[] { '!' });
        PlayCityTween(0, endx[0], duration);

        send = true;
    }

    private void Move(ExlRow line)
    {
        Moveline = line;

        float duration = float.Parse(line.GetRowField(ExlField_GuideDetail.Param_2).ToString());

        string end = line.GetRowField(ExlField_GuideDetail.Param_1).ToString();
        string[] endx = end.Split(new char[] { '!' });

        // Without a second '!' part no move tween starts, and only the scale tween's callback
        // advances the guide.
        if (endx.Length >= 2)
        {
            PlayCityTween(1, endx[1], duration);

            send = true;
        }
    }
    void TweenCameraScaleViewCallback()
    {
        Callback();
    }
    /// <summary>
    /// State 0 scales the camera view with two values and calls back through
    /// TweenCameraScaleViewCallback. State 1 tweens the city background from its current position
    /// to the given x and y with z fixed at 100, adding a TweenPosition if the object has none.
    /// Both paths end in Callback.
    /// </summary>
    private void PlayCityTween(int state, string poss, float duration)
    {
        tweenEvtList = new List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(Callback));

        string[] endx = poss.Split(new char[] { ',' });

        if (state == 0)
        {
            CityMainManager.Instance.ScaleCameraView.TweenCameraViewScale(duration, float.Parse(endx[0]),
                float.Parse(endx[1]), TweenCameraScaleViewCallback);
        }

        if (state == 1)
        {
            if (CityTP == null)
                CityTP = CityMainBackgroupMgr.Instance.gameObject.GetComponent<TweenPosition>();
            if (CityTP == null)
                CityTP = CityMainBackgroupMgr.Instance.gameObject.AddComponent<TweenPosition>();

            CityTP.from = CityMainBackgroupMgr.Instance.gameObject.transform.localPosition;
            CityTP.to = new Vector3(float.Parse(endx[0]), float.Parse(endx[1]), 100f);

            CityTP.duration = duration;
            CityTP.SetOnFinished(tweenEvtList[0]);
            CityTP.ResetToBeginning();
            CityTP.PlayForward();
        }
    }
	
	private void ChangeScene()
	{
        if (WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.OnSceneChange(null, true);   
        }
	}

    /// <summary>
    /// Box stays active while a dialog exists and is hidden otherwise. Only the first callback
    /// after arming acts: it calls Game.C2CGuide when a current or move row exists, and otherwise
    /// skips ahead to the next trigger type.
    /// </summary>
    private void Callback()
    {
        if (CityTP != null)
            CityTP.RemoveOnFinished(tweenEvtList[0]);
        if (GuideMM != null)
        {  
            Box.SetActive(true);// 保证 动画卡主时， 箱子一直有效
        }
        else
        {
            Box.SetActive(false);
        }
        if (send)
        {
            send = false;
            if (thisline != null || Moveline != null)
            {
                Game.C2CGuide();
            }
            else
            {
 			    Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);//跳过
            }
               
        }
    }

    /// <summary>
    /// Pirate picked by FindPirate; DetailPirate2 reads it later, so FindPirate must have run
    /// first.
    /// </summary>
    WorldUnit unit;

	private void FindPirate(ExlRow line)
	{
        Box.SetActive(true);
		if (Finger != null)
		{
			Destroy(Finger);
			Finger = null;
		}
		if (GuideMM != null)
		{
			FreshmanGuide FG = GuideMM.GetComponent<FreshmanGuide>();
			FG.Hide();
		}
		// Param_1 is the map id and Param_2 the rebroadcast id; non-numeric values make int.Parse
		// throw.
		int mapId = int.Parse(line.GetRowField(ExlField_GuideDetail.Param_1).ToString());
		int rebroadcastId = int.Parse(line.GetRowField(ExlField_GuideDetail.Param_2).ToString());
		unit = Game.PirateMgr.GetPirateUnitForGuide(mapId, rebroadcastId);

       
		// A missing pirate or non-positive coordinates end the whole guide; the camera moves only
		// while the world map is showing.
		if (unit == null || unit.x <= 0 || unit.y <= 0)
		{
			Game.FreshmanGuideMgr.EndGuide((int)line.GetRowField(ExlField_GuideDetail.Guide));
			return;
		}
		WorldUnit viewPos = World.TransformUnitToViewUnit(unit.x, unit.y);

        if (WorldUIMain.Instance.isInWorld)
        {
            World.Instance.GotoPositionByUnit(unit.x, unit.y, true);
        }
	}

    private void WantedPirate(ExlRow line)
    {  
        Box.SetActive(true);
		if (Finger != null)
		{
			Destroy(Finger);
			Finger = null;
		}
		if (GuideMM != null)
		{
			FreshmanGuide FG = GuideMM.GetComponent<FreshmanGuide>();
			FG.Hide();
		}
        // Points at PirateFindItem.GuideUnit, then closes the guide at once if this detail is its
        // last.
        GoToWantedPirate(PirateFindItem.GuideUnit);
        EndWantPirateGuide();
    }

    void GoToWantedPirate(WorldUnit unit)
    { 
        Box.SetActive(false);
        WorldLandData landData = World.Instance.GetWorldLandData(unit.x, unit.y);
        if (landData != null && landData.worldLandObj != null && WorldUIMain.Instance.isInWorld)
        {
            GameDebug.Log("ToGuideIDDetail" + ToGuideIDDetail, "MyDebug=");
            ExlRow line=ExlDataMgr.GuideDetail.GetRowById(ToGuideIDDetail);
            // The finger is shown only while the current detail row is still type 15; a missing
            // row does not block it.
            if (line != null && (int)line.GetRowField(ExlField_GuideDetail.DetailType) != 15)
                return; 

            PriateFinger.OpenPirateFinger(landData.worldLandObj.transform.parent.gameObject, false);
		}
    }

    void EndWantPirateGuide()
    {
		// Only a last step (Next == -1) closes the guide here, by recording it, clearing ifGuide
		// and evaluating the next trigger type.
		ExlRow line=ExlDataMgr.GuideDetail.GetRowById(Instance.GuidetailID);
		if(line!=null && (int)line.GetRowField(ExlField_GuideDetail.Next) == -1)
		{
			Game.FreshmanGuideMgr.AddGuide((int)line.GetRowField(ExlField_GuideDetail.Guide), -1);
			settype(false);
			Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);//跳过
		}
    }

    public void DetailPirate()
    {
        Invoke("DetailPirate2", 0.5f);
    }

    /// <summary>
    /// Runs 0.5 seconds after DetailPirate. The finger is shown only for a type 12 row while the
    /// pirate's land is loaded and the world is showing; a loaded land with another row type
    /// returns and leaves Box as it was.
    /// </summary>
    public void DetailPirate2()
    {     
        WorldLandData landData = World.Instance.GetWorldLandData(unit.x, unit.y);
        if (landData != null && landData.worldLandObj != null && WorldUIMain.Instance.isInWorld)
        {
            ExlRow line=ExlDataMgr.GuideDetail.GetRowById(ToGuideIDDetail);
            if (line != null)
            {
                if ((int)line.GetRowField(ExlField_GuideDetail.DetailType) != 12)
                    return;

                PriateFinger.OpenPirateFinger(landData.worldLandObj.transform.parent.gameObject, false);
                Box.SetActive(false);
            }
        }
        else
        {
            Box.SetActive(false);
        }

    }

	private void SpecialDeal(ExlRow line)
	{
        Box.SetActive(true);
		if (Finger != null)
		{
			Destroy(Finger);
			Finger = null;
		}
		if (GuideMM != null)
		{
			FreshmanGuide FG = GuideMM.GetComponent<FreshmanGuide>();
			FG.Hide();
		}
		// Param_1 is the prefab path and Param_2 is passed to GuideShowAC; GuideTypeEffect is
		// initialised only when a GuideShowAC is found.
		string path=line.GetRowField(ExlField_GuideDetail.Param_1).ToString();

		GameObject SpecPrefab=(GameObject)GameAssetCache.LoadPrefab(path);
		
		
		GameObject Spec=NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, SpecPrefab);

		MessageBoxMgr MB=gameObject.transform.gameObject.GetComponentInChildren<MessageBoxMgr>();
		
		if(MB!=null)
			MB.OnClickCancel2();
		
		GuideShipTips GST = Spec.GetComponent<GuideShipTips>();
	
		if(GST!=null)
			GST.InitGuideShipTips(line);
		
		GuideShowAC GSATC=Spec.GetComponentInChildren<GuideShowAC>();
		

		
		if(GSATC!=null)
		{
			GSATC.Init(line.GetRowField(ExlField_GuideDetail.Param_2).ToString());

			GuideTypeEffect GTE = Spec.GetComponentInChildren<GuideTypeEffect>();
			
		
			
			if(GTE!=null)
				GTE.InitGuideTypeEffect(line);
		}
	}

	// 跳到我到位置
	private void GoToMyPosition(ExlRow line)
	{
        // Acts only on the world map; the camera target uses the pixel transform, while
        // GoToMyPosition2 looks up the land with the unit transform.
        if (WorldUIMain.Instance.isInWorld)
        {
			//转换成地图位置
			WorldUnit unit = World.TransformLandToPixel(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);

			// With no position yet, HavenoPoint is raised so that ReGoToMyPosition can retry
			// later.
			if(Singleton<Game>.Instance.ClientRoleInfo.point.x <= 0 || Singleton<Game>.Instance.ClientRoleInfo.point.y <= 0)
			{
				HavenoPoint = true;
				return;
			}

            World.Instance.GotoPixelPosition(unit.x, unit.y, true);

			GoToMyPosition2();
        }
	}
	public void ReGoToMyPosition()
	{
		// Does nothing unless an earlier attempt had no position, and raises the flag again if the
		// position is still missing.
		if(!HavenoPoint)return;
		HavenoPoint = false;

		WorldUnit unit = World.TransformLandToPixel(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
		//没有 战争堡垒位置
		if(Singleton<Game>.Instance.ClientRoleInfo.point.x <= 0 || Singleton<Game>.Instance.ClientRoleInfo.point.y <= 0)
		{
			HavenoPoint = true;
			return;
		}
		
		World.Instance.GotoPixelPosition(unit.x, unit.y, true);
		
		GoToMyPosition2();
	}

	bool HavenoPoint = false;

	/// <summary>
	/// Reads thisline, or else the row of GuidetailID, for the tip text. A missing row, a text of
	/// "0" or empty closes the tips instead.
	/// </summary>
	public void GoToMyPosition2()
	{
		// Box is hidden and the tips change only when the player's land object is loaded;
		// otherwise nothing changes.
		WorldUnit unit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);

		WorldLandData landData = World.Instance.GetWorldLandData(unit.x, unit.y);
		if(landData != null && landData.worldLandObj != null)
		{
			PriateFinger.OpenPirateFinger(landData.worldLandObj.transform.parent.gameObject, true);
			Box.SetActive(false);
			
			ExlRow tipLine = thisline != null ? thisline : ExlDataMgr.GuideDetail.GetRowById(GuidetailID);
			string tip=tipLine != null ? ExlDataMgr.GetTranslation(tipLine.GetRowField(ExlField_GuideDetail.Text).ToString()) : string.Empty;
			if(tip !="0"&&tip!=string.Empty)
			{
				// tipLine cannot be null here, because a null row yields an empty tip and takes
				// the close branch.
				float temppositiony = (float)tipLine.GetRowField(ExlField_GuideDetail.TextPositionY);
				GuideTips.OpenGuideTips(Vector3.zero,temppositiony);
				GuideTips.Instance.InitGuideTips(tipLine.GetRowField(ExlField_GuideDetail.BodyRes).ToString(),
				                                 tipLine.GetRowField(ExlField_GuideDetail.Title).ToString(),
				                                 ExlDataMgr.GetTranslation(tipLine.GetRowField(ExlField_GuideDetail.Text).ToString()),false);
			}
			else
			{
				GuideTips.CloseGuideTips();
			}
			
		}
    
    }

	private void OpenBuilding(ExlRow line)
	{
        Box.SetActive(true);
		if (Finger != null)
		{
			Destroy(Finger);
			Finger = null;
		}
		if (GuideMM != null)
		{
			FreshmanGuide FG = GuideMM.GetComponent<FreshmanGuide>();
			FG.Hide();
		}
		//建筑类型
		foreach (net_pb.S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
		{
			// Param_2 is the building type; each building info of that type opens the panel for
			// the Dock, Factory, StrengthenAcademy or AirShip, and a panel that fails to open ends
			// the method.
			if (item.type == int.Parse(line.GetRowField(ExlField_GuideDetail.Param_2).ToString()))
			{
				if (item.type == (int)BuildingType.Dock)
				{
					GameObject SeaPlane = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Dock/DockUI");
					if(SeaPlane == null)
						return;
					SeaPlane.GetComponent<DockUI>().Init(item);
				}
				//建筑类型
				if (item.type == (int)BuildingType.Factory)
				{
					GameObject SeaPlane = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Shipyard/CCShipyardUI");
					if(SeaPlane == null)
						return;
					SeaPlane.GetComponent<ShipFactoryUI>().Init(item);
				}  
				if (item.type == (int)BuildingType.StrengthenAcademy)
				{
					GameObject SeaPlane = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/LabImproved/LabImprovedUI");
					if(SeaPlane == null)
						return;
                    SeaPlane.GetComponent<StrengthenAcademyUI>().Init(item);
				}               
				if (item.type == (int)BuildingType.AirShip)
				{
					GameObject SeaPlane = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Factory/FactoryUI");
					if(SeaPlane == null)
						return;
					SeaPlane.GetComponent<AirPlaneUI>().Init(item);
				}
			}
		}
	}

    /// <summary>
    /// True when any one of ifGuide, the dialog, the finger, Box or Box2 shows that a guide is in
    /// progress.
    /// </summary>
    public bool ISGuideforExit()
    {
        bool temp = false;
		if(gettype())
		{
			temp = true;
		}
        if(GuideMM != null)
        {
            temp = true;
        }

        if (Finger != null)
        {
            temp = true;
        }

        if (Box.activeSelf)
        {
            temp = true;
        }

        if (Box2.activeSelf)
        {
            temp = true;
        }
        return temp;
    }
}
