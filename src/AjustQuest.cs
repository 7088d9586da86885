/*
 * Drives the recommended-quest button: it shows the recommended quest's translated description,
 * replays a highlight effect when a new mission arrives, and points the player at what the quest
 * needs. Refresh and RefreshLanguage fill the label from the quest table. Guide reads the quest's
 * group and either puts a screen finger on a named UI object (FindBtn, MoveToBtn) or tweens the
 * city background to a building and drops a small finger there (GotoBuilding, FindInWorld,
 * MoveFinish). Update blinks ThisFinger on a config timer while the CVBase level is below ShowLv
 * and no guide finger shows. Target, QuestFinger and LandFinger are shared across these steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class AjustQuest : MonoBehaviour
{
	/// <summary>
	/// Panel that ShowQuest opens with the Ts scale tween.
	/// </summary>
	public GameObject ScaleObj;
	public TweenScale Ts;
	/// <summary>
	/// Scale given to LandFinger when it is first created, so the land finger is drawn smaller than
	/// the screen finger.
	/// </summary>
	Vector3 Smaller = new Vector3(0.3f, 0.3f, 0.3f);
	/// <summary>
	/// Guide moves ThisFinger to FingerPositon1, and SetBoxFalse moves it to FingerPositon2.
	/// </summary>
	Vector3 FingerPositon1 = new Vector3(28, -4, 0.2f);
	Vector3 FingerPositon2 = new Vector3(-216, -4, 0.2f);
	public UILabel QuestLab;
	public BoxCollider QuestBox;
	EmpireQuest quest;
	/// <summary>
	/// Object the guide fingers point at; Guide and GotoBuilding set it, and MoveToBtn re-reads its
	/// position every frame.
	/// </summary>
	GameObject Target;
	[HideInInspector]
	public int RecommonedID;
	public GameObject ThisFinger;
	/// <summary>
	/// Finger prefab loaded in Awake and used as the template for both QuestFinger and LandFinger.
	/// </summary>
	GameObject AddChild;
	GameObject QuestFinger;
	public GameObject QuestEffect;
	GameObject LandFinger;
	public GameObject Effect;
	public GameObject EffectScale;
	/// <summary>
	/// EffectScale scale used while QuestLab wraps to two lines.
	/// </summary>
	Vector3 TwoLineHeight = new Vector3(1, 1.36f, 1);
	/// <summary>
	/// Remembers which scale EffectScale has, so ChangeHeight writes it only when the line count
	/// changes.
	/// </summary>
	bool Twoline;

	public static AjustQuest Instance;
    void Awake()
    {
        // HideThisFinger runs before AllTime and ShowTime are read below, so the CountDown it sets
        // is replaced at the end of Awake; the finger reappears after one second.
        HideThisFinger();
        Invoke("ShowThisFinger", 1);

        this.AddChild = (GameObject)GameAssetCache.LoadPrefab("Prefabs/FreshmanGuide/QuestFinger"); 
        QuestBox.enabled = true;
        Instance = this;
        Effect.SetActive(false);
        // Config row 100 gives the level limit (Arg1), the whole blink cycle (Arg2) and its
        // visible part (Arg3); float.Parse and int.Parse throw on text that is not numeric.
        AllTime = float.Parse(ExlField_GameConfig.GetArg2(100));
        ShowTime = float.Parse(ExlField_GameConfig.GetArg3(100));
        ShowLv = int.Parse(ExlField_GameConfig.GetArg1(100));
        // The blink starts in its visible phase with a full ShowTime countdown.
        IfShowFinger = true;
        CountDown = ShowTime;

    }
    void Start()
    {
        // The language handler is added in Start and removed in OnDestroy, so it keeps working
        // while the object is disabled; mission and city handlers are attached only while enabled.
        Game.Instance.ChangeLanguageEvt += RefreshLanguage;
    }


    void OnEnable()
    {
		Game.Instance.MainMissionRespEvt += Refresh;
		Game.Instance.MainCityDataEvt += BuildUpdate;
		// A null info fills the label without replaying Effect.
		Refresh(null);
        if (QuestEffect != null)
        {
            QuestEffect.SetActive(SetAjustGuideEffect());
        }

    }
	void OnDisable()
	{
		Game.Instance.MainMissionRespEvt -= Refresh;
		Game.Instance.MainCityDataEvt -= BuildUpdate;
        Effect.SetActive(false);
	}
    void OnDestroy()
    {
        Game.Instance.ChangeLanguageEvt -= RefreshLanguage;
    }

    void BuildUpdate()
    {
       
        // Once CVBase reaches ShowLv the blinking finger is hidden for good, because Update and
        // ShowThisFinger also stop at that level.
        if(Game.CityMgr.BuildLevel(BuildingType.CVBase) >= ShowLv)
        {
            HideThisFinger();
        }
        if (QuestEffect != null)
        {
            QuestEffect.SetActive(SetAjustGuideEffect());
        }
    }

    /// <summary>
    /// Seconds left in the current visible or hidden phase of the blink.
    /// </summary>
    float CountDown;
    float AllTime;//动画总时间
    float ShowTime;//动画出现时间
    int ShowLv;
    bool IfShowFinger;

    void Update()
    {
       


        // Runs every frame so the screen finger follows a moving Target; it returns at once unless
        // QuestFinger is active.
        MoveToBtn();
        if((UIGuideMgr.gettype()==false) && ThisFinger != null && Game.CityMgr.BuildLevel(BuildingType.CVBase) < ShowLv)
        {
            CountDown -= RealTime.deltaTime;
            if(CountDown<0)
            {
                // Flips between phases. With AllTime 3 and ShowTime 2 the finger shows for 2
                // seconds, then hides for 1.
                IfShowFinger = !IfShowFinger;
                if(IfShowFinger)
                {
                    CountDown = ShowTime;
                }
                else
                {
                    CountDown = AllTime - ShowTime;
                }

                // True only when QuestFinger and LandFinger are each null or inactive, so the
                // blink never overlaps a guide finger; the phase still toggles when it is not
                // applied.
                if ((UIGuideMgr.gettype() == false) && ((QuestFinger == null && LandFinger == null) || (QuestFinger != null && !QuestFinger.activeSelf && LandFinger == null) || (QuestFinger == null && LandFinger != null && !LandFinger.activeSelf) || (QuestFinger != null && !QuestFinger.activeSelf && LandFinger != null && !LandFinger.activeSelf))) 
                {
                    ThisFinger.SetActive(IfShowFinger);
                }
                
            }
        }
    }
    /// <summary>
    /// Called through Invoke from Awake one second after start.
    /// </summary>
    public void ShowThisFinger()
    {
        if (Game.CityMgr.BuildLevel(BuildingType.CVBase) < ShowLv && (UIGuideMgr.gettype() == false))
        {
            ThisFinger.SetActive(true);
            CountDown = ShowTime;
            IfShowFinger = true;
        }
      
    }
    public void HideThisFinger()
    {
        if (ThisFinger != null)
        {
            ThisFinger.SetActive(false);
        }
        // Sets the hidden-phase length, so once Update resumes, the finger next shows after
        // AllTime minus ShowTime seconds.
        CountDown = AllTime - ShowTime;
        IfShowFinger = false;
    }

    public void SetBoxFalse()
    {
        QuestBox.enabled = false;
        ThisFinger.transform.localPosition = FingerPositon2;
		if (QuestEffect != null)
		{
			QuestEffect.SetActive(false);
		}
    }


    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="info">此参数用来判断这个刷新是否是开启新的一个任务</param>
    public void Refresh(S2CMissionInfo info)
    {
		// RecommonedID is updated even when its row is missing, and the early return then leaves
		// the old label text.
		RecommonedID = Game.QuestMgr.GetRecommonedQuestId();
        ExlRow row = ExlDataMgr.EmpireQuest.GetRowById(RecommonedID);
        if (row == null)
        {
            return;
        }

		QuestLab.text = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_EmpireQuest.EmpireQuestDescription));
		ChangeHeight();
        quest.id = RecommonedID;
        quest.state = EmpireQuestState.Common;
        // Turning Effect off and then on restarts it even when it is already active.
        if (info != null)
        {
            Effect.SetActive(false);
            Effect.SetActive(true);
        }
    }


    /// <summary>
    /// Heights above 30 switch to the two-line scale and heights below 30 switch back; a height of
    /// exactly 30 changes nothing.
    /// </summary>
    void ChangeHeight()
    {
        if (QuestLab.height > 30)
        {
            if (Twoline)
            {
                return;
            }
            EffectScale.transform.localScale = TwoLineHeight;
            Twoline = true;
        }
        else if (QuestLab.height < 30)
        {
            if (!Twoline)
            {
                return;
            }
            EffectScale.transform.localScale = Vector3.one;
            Twoline = false;
        }
    }
    /// <summary>
    /// 刷新
    /// </summary>
    public void RefreshLanguage()
    {
		RecommonedID = Game.QuestMgr.GetRecommonedQuestId();
        ExlRow row = ExlDataMgr.EmpireQuest.GetRowById(RecommonedID);
        if (row == null)
        {
            return;
        }

		QuestLab.text = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_EmpireQuest.EmpireQuestDescription));
		ChangeHeight();
        quest.id = RecommonedID;
        quest.state = EmpireQuestState.Common;
        
	}

    /// <summary>
    /// 5级指引改变任务按钮内容
    /// </summary>
    /// <returns>是否需要指引望远镜</returns>
    public bool SetContentForGuide()
    {
        // Looks only at bucket 0 of EmpireQuestUnfinished for quest 1002; returns true when it is
        // found, even if its table row is missing and the label stays unchanged.
        bool IfSendForWatch = false;
        if (!Game.QuestMgr.EmpireQuestUnfinished[0].Count.Equals(0))
        {
            foreach (EmpireQuest _q in Game.QuestMgr.EmpireQuestUnfinished[0])
            {
                if (_q.id == 1002)
                {
                    IfSendForWatch = true;
                }
            }
        }
        if (IfSendForWatch)
        {
            ExlRow row = ExlDataMgr.EmpireQuest.GetRowById(1002);
            if (row == null)
            {
                return IfSendForWatch;
            }
            QuestLab.text = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_EmpireQuest.EmpireQuestDescription));
            ChangeHeight();
        }
        return IfSendForWatch;
    }

	public void ClickQuest()
	{
        // A missing clip only skips the sound; the panel still opens and the guide still runs.
        AudioClip tmpClip = GameAssetCache.LoadAudioClip("Musics/gnmusic/GongNeng/Produce Ship");
        if (tmpClip != null)
        {
            BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(tmpClip);
        }
        ShowQuest();
        Guide(-1);
	}

	public void ShowQuest()
	{
		// Does nothing while the panel is already open. Otherwise it scales in from zero width,
		// and TSFinish is sent to this object when the tween ends.
		if(!ScaleObj.activeSelf)
		{
			ScaleObj.SetActive(true);
            Ts.from = new Vector3(0f, 1f, 1f);
            Ts.to = Vector3.one;
			Ts.callWhenFinished = "TSFinish";
            Ts.eventReceiver = this.gameObject;
			Ts.ResetToBeginning();
			Ts.PlayForward();
			QuestBox.enabled = true;
            if (QuestEffect != null)
            {
                QuestEffect.SetActive(SetAjustGuideEffect());
            }
		}
	}


	/// <summary>
	/// A negative id guides the recommended quest. Old fingers are closed and the blinking finger
	/// is hidden and moved back before a new target is picked.
	/// </summary>
	public void Guide(int id)
	{
		CloseQuestFinger();
        HideThisFinger();
		ThisFinger.transform.localPosition = FingerPositon1;
		ExlRow row = null;
		if(id < 0)
		{
		    row = ExlDataMgr.EmpireQuest.GetRowById(RecommonedID);
		}
		else
		{
		    row = ExlDataMgr.EmpireQuest.GetRowById(id);
		}
		
		    if(row!=null)
		    {
        // Groups 1 to 3 hold either a building type number or an object name in Referralguide;
        // groups 4 and 5 always hold a name; any other group guides nothing.
        int group = (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup);
        switch(group)
        {
            case 1:
            case 2:
            case 3:
                int buildingid = -1;
                // A non-numeric value makes int.Parse throw, the catch keeps -1, and the text is
                // then used as an object name. A value of "7" calls GotoBuilding(7), while a
                // stored -1 is also treated as a name.
                try
                {
                     buildingid = int.Parse(row.GetRowField(ExlField_EmpireQuest.Referralguide).ToString());
                }
                catch
                {

                }
                
                if(buildingid == -1)
                {
                    // GameObject.Find returns only active objects; a null result makes FindBtn
                    // return without showing a finger.
                    Target = GameObject.Find(row.GetRowField(ExlField_EmpireQuest.Referralguide).ToString());
                    FindBtn();
                }
                else
                {
                    GotoBuilding(buildingid);
                }
               
                break;
            case 4:
                Target = GameObject.Find(row.GetRowField(ExlField_EmpireQuest.Referralguide).ToString());
                FindBtn();
                break;
            case 5:
                Target = GameObject.Find(row.GetRowField(ExlField_EmpireQuest.Referralguide).ToString());
                FindBtn();
                break;
        }
        }


	}

    /// <summary>
    /// Takes the first building of the type. CVBase counts only when unlocked, so a locked one lets
    /// the loop keep searching. If no unlocked CVBase is found, a message is pushed; for other
    /// types that are not found, nothing happens.
    /// </summary>
    public void GotoBuilding(int buildingType)
    {
        foreach (CityBuildingMgr tmpBuilding in CityMainManager.Instance.BuildingList.Values)
        {
            if (tmpBuilding.BuildingInfo.type == buildingType)
            {
                if (tmpBuilding.GetIfUnlock() && buildingType == (int)BuildingType.CVBase)
                {
                    Target = tmpBuilding.gameObject;
                    FindInWorld();
                    return;
                }
                else
                {
                    if (buildingType != (int)BuildingType.CVBase)
                    {
                        Target = tmpBuilding.gameObject;
                        FindInWorld();
                        return;
                    }
                }

            }
        }
        if (buildingType == (int)BuildingType.CVBase)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127002, false, new object[0]);
        }
    }


	/// <summary>
	/// While a guide is running it only calls C2CGuide, with no tween and no finger.
	/// </summary>
	void FindInWorld()
	{
		CityMainBackgroupMgr.Instance.StopMove();
		if (UIGuideMgr.gettype())
		{
            Game.C2CGuide();
            return;
        }
		string s = Target.name;
        // The id is the text between the first and second 'g' in the name: "building12" gives 12.
        // A name without 'g' throws IndexOutOfRangeException, and non-numeric text throws
        // FormatException.
        string[] parts = s.Split('g');
        int id = int.Parse(parts[1]);
        // Placeholder value; the out argument always overwrites it.
        float timetomove = 0.5f;
		Vector3 to = CityMainBackgroupMgr.Instance.GetBackgroupLocalPosByBuildingId(id, out timetomove);
		// A new list is made on each call; MoveFinish removes its first entry from the tween when
		// the move ends.
		tweenEvtList = new List<EventDelegate>();
		tweenEvtList.Add(new EventDelegate(MoveFinish));
        // Reuses the background's TweenPosition, or adds one the first time.
        if (CityTP == null)
		    CityTP = CityMainBackgroupMgr.Instance.gameObject.GetComponent<TweenPosition>();
		if(CityTP == null)
            CityTP = CityMainBackgroupMgr.Instance.gameObject.AddComponent<TweenPosition>();
		// SetOnFinished replaces earlier finish callbacks on the tween, so only this MoveFinish
		// runs.
		CityTP.SetOnFinished(tweenEvtList[0]);
        CityTP.from = CityMainBackgroupMgr.Instance.gameObject.transform.localPosition;
        CityTP.to = to;
        CityTP.duration = timetomove;
        CityTP.ResetToBeginning();
        CityTP.PlayForward();

        
	}
	TweenPosition CityTP;
	List<EventDelegate> tweenEvtList;
	/// <summary>
	/// QuestFinger is created once as a child of this object. Later calls reset its scale, show it
	/// and hide the blinking finger, then MoveToBtn(true) positions it and notifies the guide.
	/// </summary>
	void FindBtn()
	{
		if(Target == null)
		{
			return;
		}

		if(QuestFinger == null)
		{
			QuestFinger = NGUITools.AddChild(gameObject, AddChild);
		}
		else
		{
			QuestFinger.transform.localScale = Vector3.one;
			QuestFinger.SetActive(true);
            HideThisFinger();
		}
		MoveToBtn(true); 

	}

	void MoveToBtn(bool SendForGuide = false)
	{
		if(Target == null || QuestFinger == null || !QuestFinger.activeSelf)
		{
			return;
		}

		// Copies Target's world position, then forces local z to 0 so the finger sits on the UI
		// plane.
		QuestFinger.transform.position = Target.transform.position;
		if(Target.name == "1BuildingBtn")
		{
            // For "1BuildingBtn" the finger is mirrored horizontally and lowered 20 local units.
            // The listed bottom buttons get it flipped vertically, and every other target gets the
            // default orientation.
            QuestFinger.transform.localScale = new Vector3(-1, 1, 1);
            QuestFinger.transform.localPosition = new Vector3(QuestFinger.transform.localPosition.x, QuestFinger.transform.localPosition.y - 20, 0);
		}
		else
		{
			QuestFinger.transform.localPosition = new Vector3(QuestFinger.transform.localPosition.x, QuestFinger.transform.localPosition.y, 0);
			if(Target.name == "2bagBtn" || Target.name == "worldBtn" || Target.name == "3MailBtn" || Target.name == "4AllianceBtn" || Target.name == "1questBtn")
			{
				QuestFinger.transform.localScale = new Vector3(1, -1, 1);
			}
			else
			{
    			QuestFinger.transform.localScale = Vector3.one;
			}
		}
		if(SendForGuide)
		{
            Game.C2CGuide();
		}
	}

	/// <summary>
	/// Runs when the background tween ends. LandFinger is created under the first Target's parent
	/// and shrunk to Smaller; later calls keep that parent and only move it to the new Target's
	/// world position.
	/// </summary>
	void MoveFinish()
	{
		CityTP.RemoveOnFinished(tweenEvtList[0]);
		if(Target == null)
		{
			return;
		}
		if(LandFinger== null)
		{
			LandFinger = NGUITools.AddChild(Target.transform.parent.gameObject, AddChild);
            LandFinger.transform.localScale = Smaller;
		}
		else
		{
			LandFinger.SetActive(true);
            HideThisFinger();
		}

		LandFinger.transform.position = Target.transform.position;
		LandFinger.transform.localPosition = new Vector3(LandFinger.transform.localPosition.x, LandFinger.transform.localPosition.y, 0);
        Game.C2CGuide();
	}

    /// <summary>
    /// Same placement as MoveFinish for a target given by the caller, followed by the finger's land
    /// animation. It hides the renderer of "gaipian1" and keeps it so that ShowGaiPian can show it
    /// again.
    /// </summary>
    public void ShowGuideFinger(GameObject target)
    {
        if (LandFinger == null)
        {
            LandFinger = NGUITools.AddChild(target.transform.parent.gameObject, AddChild);
            LandFinger.transform.localScale = Smaller;
        }
        else
        {
            LandFinger.SetActive(true);
            HideThisFinger();
        }
        LandFinger.transform.position = target.transform.position;
        LandFinger.transform.localPosition = new Vector3(LandFinger.transform.localPosition.x, LandFinger.transform.localPosition.y, 0);
        LandFinger.GetComponent<QuestFinger>().ShowLandAnimation();
        GameObject gaipianTode = GameObject.Find("gaipian1");
        // If "gaipian1" is not found, a renderer cached by an earlier call is still hidden.
        if (gaipianTode != null)
        {
            gaipian1Meshrenderer = gaipianTode.GetComponent<MeshRenderer>();
        }
        if (gaipian1Meshrenderer != null)
        {
            gaipian1Meshrenderer.enabled = false;
        }

    }
    MeshRenderer gaipian1Meshrenderer;

    public void ShowGaiPian()
    {
        
        if (gaipian1Meshrenderer != null)
        {
            gaipian1Meshrenderer.enabled = true;
        }
    }

	public void CloseQuestFinger()
	{
		if(QuestFinger != null)
		{
			QuestFinger.SetActive(false);
		}

		if(LandFinger != null)
		{
			LandFinger.SetActive(false);
		}
	}

	/// <summary>
	/// After the opening tween, from and to are swapped and the tween is reset to its start, so the
	/// panel stays at full scale and a later PlayForward would shrink it.
	/// </summary>
	void TSFinish()
	{
		Ts.from = Vector3.one;
        Ts.to = new Vector3(0f, 1f, 1f);
		Ts.ResetToBeginning();
    }

    /// <summary>
    /// True only inside the half-open level range from config row 111. With start 3 and end 6,
    /// levels 3, 4 and 5 pass and level 6 fails.
    /// </summary>
    bool SetAjustGuideEffect()
    {
        int level = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        int startlevel = int.Parse(ExlField_GameConfig.GetArg1(111));
        int endlevel = int.Parse(ExlField_GameConfig.GetArg2(111));
        if(level >= startlevel && level < endlevel)
        {
            return true;
        }
        return false;

    }

    /// <summary>
    /// Same level range as SetAjustGuideEffect, but false while the guide manager reports
    /// ISGuideforExit. The check is skipped when no guide manager exists.
    /// </summary>
    public static bool SetEffect()
    {
        if (UIGuideMgr.Instance != null)
        {
            if (UIGuideMgr.Instance.ISGuideforExit())
            {
                return false;
            }
        }
        int level = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        int startlevel = int.Parse(ExlField_GameConfig.GetArg1(111));
        int endlevel = int.Parse(ExlField_GameConfig.GetArg2(111));
        if (level >= startlevel && level < endlevel)
        {
            return true;
        }
        return false;
    }
}
