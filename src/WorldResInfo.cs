/*
 * Shows the pop-up panel for a tapped world-map target: a tile with a resource point, city,
 * station, alliance building or mini wonder, empty land, a world wonder, a moving march, or a PVE
 * pirate attack. InitResInfo, InitWonder, StartInitMarch and StartInitPVEAttack fill the shared
 * state (Res, myData, myMarch, OccupyType and the mode flags) and choose which ButtonTP entries to
 * show and where; InitTweennAnimation then plays the opening tweens. While StartCountDown is set,
 * Update runs a countdown and, for marches and PVE, keeps the camera on the target. Most button
 * handlers play CloseTS and name a "...2" method in callWhenFinished, so the action runs only
 * after the close tween and begins by deactivating the panel.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;
/// <summary>
/// 世界界面：资源点信息
/// </summary>
public class WorldResInfo : MonoBehaviour
{
	/// <summary>
	/// Every close path plays this tween. Its callWhenFinished and eventReceiver are overwritten by
	/// each button handler, so the message sent when it finishes decides which action runs.
	/// </summary>
	public TweenScale CloseTS;//关闭动画
	public TweenAlpha CircleTA;
	public TweenScale CircleTS;
	public TweenAlpha PowerTA;
	public TweenPosition PowerTP;//战力
	public TweenAlpha ButtonTA;
	public TweenAlpha MarchTA;//行军
	public TweenPosition MarchTP;
	public TweenAlpha ResNameTA;
	public TweenPosition ResNameTP;
	public TweenAlpha MarchSelectIconTA;
	public TweenScale MarchSelectIconTS;
	
	/// <summary>
	/// Entries 0 to 3 are the arrow sprites placed by SetAllarrows; the rest are action buttons.
	/// Index 29 is read, so the inspector array needs at least 30 entries, and InitTweennAnimation
	/// touches every entry, so none may be empty.
	/// </summary>
	public TweenPosition[] ButtonTP;//按钮位置引用数组
	
	public UILabel ResName;
	public UISprite LocationBg;
	public GameObject ResNumAll;
	public UILabel ResNum;//资源剩余数量
	public UISprite ResSprite;
	public UILabel LocationLabel;//坐标显示
	public UILabel PowerAndKill;//战力击杀首领显示
	public GameObject PowerAndkillBG;//击杀战力BG
	public GameObject MarchInfoOb;//行军背景和按钮
	public GameObject ResInfoOb;//资源信息
	public UILabel MarchLeftTime;//行军倒计时
	public GameObject OutCircle;//外围圈
	public GameObject MarchSeclectIcon;
	public GameObject MarchSeclectIconParent;
	
	/// <summary>
	/// Set by OnSuppotArmy2 to the target's unit coordinates. These fields are static, so they are
	/// shared by every instance and the last write wins.
	/// </summary>
	public static float SupportArmyX;
	public static float SupportArmyY;

		
	public UILabel OcuubtnLabel;//占领按钮
		
	public UILabel AllianceBuildingLabel;	
	
	public UISprite LittleWonderIcon;
	public UILabel LittleWonderAttackLabel;
	
	
	private const int Speed = 50;//动画速度
	
	/// <summary>
	/// Land data passed to InitResInfo and read by most click handlers for coordinates. InitWonder
	/// and InitMarch do not reset it, so it keeps the last tile shown.
	/// </summary>
	private WorldLandData myData;
	/// <summary>
	/// The record behind the panel. InitResInfo and InitWonder set it. Most handlers dereference it
	/// without a null check, so their buttons assume a target record exists.
	/// </summary>
	private PBRss Res;//资源点对象（玩家城市玩家行军资源主体）
	private S2CWonderInfo Wonder;//奇迹对象
	/// <summary>
	/// Non-null only after InitMarch. MarchChangeEvt, FinishShow and the march buttons use it to
	/// tell march mode from tile mode.
	/// </summary>
	private PBMarchInfo myMarch;//资源点行军
	/// <summary>
	/// Copied from Res.level in InitResInfo and passed to OnWorldScout for targets that are neither
	/// cities nor ruins.
	/// </summary>
	private int level;//限制等级
	private bool isMarchAnimation;//行军动画
	private bool StartCountDown;//倒计时动画
	private float CountDown;//倒计时
	private string CountDownText;//倒计时文字
	/// <summary>
	/// The code uses four values. 0 means no collection tracking (city, march, wonder or unoccupied
	/// resource). 1 is the player's own collector, 2 an alliance member's, and 3 another player's;
	/// ShowRes sets 1 to 3. UpdateLeftCount skips 0.
	/// </summary>
	private int OccupyType;//是否为主城，0为主城，1为正在占领，2为已经占领
	/// <summary>
	/// ShowRes clears it. UpdateLeftCount then looks it up lazily and caches it. OnWarShipDetail2
	/// uses it when OccupyType is 1.
	/// </summary>
	private PBMarchInfo Resmarch;//占领行军
	/// <summary>
	/// Set when closing starts and cleared in OnEnable, so march updates cannot re-fill the panel
	/// during the close tween.
	/// </summary>
	private bool SetFalseing;
	/// <summary>
	/// Written by InitWonder only when the wonder reports a non-empty name, then handed to the
	/// wonder panel in OnWonder2.
	/// </summary>
	private string AllianceNameOut = string.Empty;

	private bool ISPVE = false;//是否为PVE
	
	/// <summary>
	/// Starts as an empty object, so OnOccupy2's null test passes even when no empty land was
	/// shown. Only ShowEmptyLand replaces it, and RemoveAllianceBuilding reads its indices.
	/// </summary>
	private WorldLandData Landdata = new WorldLandData();
	
	#region 箭头位置
	
	/// <summary>
	/// Target local positions for button tweens. PositionN_k is slot k of a layout with N buttons.
	/// The PositionArrows values are the matching spots for arrow sprites 0 to 3.
	/// </summary>
	private Vector3 Position4_1 = new Vector3(125, -15, 0);
	private Vector3 Position4_2 = new Vector3(80, 80, 0);
	private Vector3 Position4_3 = new Vector3(-80, 80, 0);
	private Vector3 Position4_4 = new Vector3(-125, -15, 0);
	private Vector3 Position3_1 = new Vector3(120, 0, 0);
	private Vector3 Position3_2 = new Vector3(0, 100, 0);
	private Vector3 Position3_3 = new Vector3(-120, 0, 0);
	private Vector3 Position2_1 = new Vector3(120, 0, 0);
	private Vector3 Position2_2 = new Vector3(-120, 0, 0);
	private Vector3 Position1_1 = new Vector3(0, 100, 0);
	private Vector3 PositionArrows1 = new Vector3(-70, 0, 0);
	private Vector3 PositionArrows2 = new Vector3(70, 0, 0);
	private Vector3 PositionArrows3 = new Vector3(0, 43, 0);
	private Vector3 PositionArrows4_1 = new Vector3(-75, -10, 0);
	private Vector3 PositionArrows4_2 = new Vector3(75, -10, 0);
	private Vector3 PositionArrows4_3 = new Vector3(50, 50, 0);
	private Vector3 PositionArrows4_4 = new Vector3(-50, 50, 0);
	#endregion
	
	void OnEnable ()
	{
		// Server and world events are bound only while the panel is active. S2CLandResChangeEvt
		// gets two handlers, and RefreshOnBuildLandDataProcess is the one that closes the panel.
		Singleton<Game>.Instance.OnS2CShowWonderInfoEvt += InitWonder;
		Singleton<Game>.Instance.S2CLandResChangeEvt+= Instance_S2CLandResChangeEvt;
		Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += MarchChangeEvt;
		Singleton<Game>.Instance.MoveInWorld += FinishShow;
		Singleton<Game>.Instance.S2CLandResChangeEvt += RefreshOnBuildLandDataProcess;		
		// Reopening after a close must accept march updates again, so the closing flag is cleared
		// here.
		SetFalseing = false;
	}
	
	void OnDisable ()
	{
		// This mirrors OnEnable. Afterwards, events no longer reach the panel while it is hidden.
		Singleton<Game>.Instance.OnS2CShowWonderInfoEvt -= InitWonder;
		Singleton<Game>.Instance.S2CLandResChangeEvt-= Instance_S2CLandResChangeEvt;
		Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= MarchChangeEvt;
		Singleton<Game>.Instance.MoveInWorld -= FinishShow;
		Singleton<Game>.Instance.S2CLandResChangeEvt -= RefreshOnBuildLandDataProcess;
		SetFalse();
	}
	
	void Awake ()
	{
		// Bound in Awake and OnDestroy instead of OnEnable. OnSuppotArmy2 deactivates the panel
		// before the server replies, and the reinforcement reply must still reach
		// S2CShipHelpSuccess.
		Singleton<Game>.Instance.DefendWarshipFormation += S2CShipHelpSuccess;
	}
	
	void OnDestroy()
	{
		Singleton<Game>.Instance.DefendWarshipFormation -= S2CShipHelpSuccess;
	}
	
	private void RefreshOnBuildLandDataProcess(PBRss res)
	{
		// Matches on coordinates, not on object identity, so any change record for the shown point
		// closes the panel. It does nothing when no record is shown.
		if( Res != null && res != null && Res.point.x == res.point.x && Res.point.y == res.point.y )
		{
			CloseWorldResAndFalse();
		}
	}
	
	//奇迹
	public void InitWonder(S2CWonderInfo info)
	{
		// Fills the panel for a world wonder, both from the wonder-info event and from direct
		// calls. Res becomes the wonder's record and ShowWonder lays out the buttons. myData is
		// left as it was, and no opening tween is replayed.
		OutCircle.SetActive(true);
		LocationBg.height = 55;
		OccupyType = 0;
		Wonder = info;
		Res = info.wonder;
		ShowWonder();
		myMarch = null;
		MarchInfoOb.SetActive(false);
		ResInfoOb.SetActive(true);
		StartCountDown = false;
		isMarchAnimation = false;
		ISPVE = false;
		MarchSeclectIcon.SetActive(false);
		// An empty name keeps the previous value of AllianceNameOut rather than clearing it.
		if( !string.IsNullOrEmpty( info.kingAllianceName ) )
		{
			AllianceNameOut = info.kingAllianceName;
		}
	}
	
	//刷新资源点显示信息
	private void Instance_S2CLandResChangeEvt(PBRss info)
	{
	}
	
	private void MarchChangeEvt (PBMarchInfo info)
	{
		// Ignored while closing, so a late update cannot bring the march layout back mid-tween.
		if( SetFalseing )
		{
			return;
		}
		// Only updates for the march on display re-run InitMarch. Updates for other marches, or
		// any update in tile mode, are dropped.
		if (myMarch!=null&&info.marchId == myMarch.marchId)
		{
			InitMarch(info);
		}
	}
	
	private void FinishShow()
	{
		// On the MoveInWorld event, PVE and march views close. Tile views stay open, because
		// myMarch is null for them.
		if( ISPVE )
		{
			StartCountDown = false;
			CloseWorldResAndFalse();
		}
		if (myMarch == null)
		{
			return;
		}
		StartCountDown = false;
		CloseWorldResAndFalse();
	}
	
	//刷新倒计时
	private void Update()
	{
		// Runs only while a countdown is active. CountDown is in seconds, counts down by
		// RealTime.deltaTime, is shown truncated (3.7 shows as 3), and stops at 0.
		if(StartCountDown)
		{
			//PVE倒计时计算
			if( ISPVE )
			{
				CountDownText = ExlDataMgr.GetText(3927);
				MarchLeftTime.text = CountDownText + " " + DateTimeExtend.ToSmartTimeFormatString((int)CountDown);
				if (CountDown > 0)
				{
					CountDown -= RealTime.deltaTime;
				}
				if( CountDown < 0 )
				{
					CountDown = 0;
					StartCountDown = false;
				}
				//重新设置视野位置
				UpdatePVEAnimation();
			}
			else
			{
				// March mode: UpdateMarchAnimation recalculates CountDown from server times each
				// frame, so the local decrement only matters once the target time has passed.
				if (isMarchAnimation)
				{
					//重新设置视野位置
					UpdateMarchAnimation();
					//倒计时修改
					MarchLeftTime.text = CountDownText + " " + DateTimeExtend.ToSmartTimeFormatString((int)CountDown);
					if (CountDown > 0)
					{
						CountDown -= RealTime.deltaTime;
					}
					if( CountDown < 0 )
					{
						CountDown = 0;
						StartCountDown = false;
					}
				}
				else if (OccupyType == 0)
				{
					PowerAndKill.text = CountDownText+DateTimeExtend.ToSmartTimeFormatString((int)CountDown) +"\n";
					if (CountDown > 0)
					{
						CountDown -= RealTime.deltaTime;
					}
					if( CountDown < 0 )
					{
						CountDown = 0;
						StartCountDown = false;
					}
				}
				
				//新增加，内部倒数会变化
				UpdateLeftCount();
			}
		}
	}
	
	private void UpdateLeftCount()
	{
		// Shows collection progress for an occupied resource point as "collected/remaining". It
		// only acts while the point is in the COLLECT1 state.
		if (OccupyType == 0)
		{
			return;
		}
		if( myData != null && myData.res != null && myData.res.state == (int)MarchState.MARCH_STATE_COLLECT1 )
		{
			// The lookup runs only while nothing is cached. Own points search the player's march
			// list; points held by others search the world's cached marches.
			if (Resmarch == null)
			{
				if (OccupyType == 1)
				{
					Resmarch = Game.MyMarchListMgr.GetBattleMarchByIndex(myData.res.point.x,myData.res.point.y , (int)MarchType.MARCH_TYPE_COLLECT);
				}
				else
				{
					Resmarch = World.Instance.GetCachedMarchByIndex(myData.res.point.x,myData.res.point.y , (int)MarchType.MARCH_TYPE_COLLECT);
				}
			}
			if (Resmarch!=null)
			{
				// Progress is shown only for a collecting march in state 5 with a non-zero amount.
				// After curTime passes targetTime, the label keeps its last value.
				if (Resmarch.state != 5)
				{
					return;
				}
				if( Resmarch.getCount == 0 )
				{
					return;
				}
				if( Resmarch.curTime <= Resmarch.targetTime )
				{
					// The collected part is getCount scaled by curTime/targetTime. The total part
					// is Res.leftCount; both are formatted by GameCoinUtil.
					ResNum.text = GameCoinUtil.ToQianFenHaoString(((long)(Resmarch.curTime/Resmarch.targetTime*Resmarch.getCount)))+"/"+GameCoinUtil.ToQianFenHaoString((long)Res.leftCount);
				}
			}

		}
	}
	
	//刷新行军指向视野位置
	private void UpdateMarchAnimation ()
	{
		// Replaces the stored march with the list's current copy when one exists. Otherwise the
		// last copy stays and its times stop moving.
		PBMarchInfo info = Game.MyMarchListMgr.GetBattleMarchById(myMarch.marchId);
		if (info != null)
		{
			myMarch = info;
		}
		if (myMarch.targetTime > myMarch.curTime)
		{
			// Example: targetTime 500 and curTime 420 give 80 seconds. The cast drops any
			// fraction.
			CountDown = (int)(myMarch.targetTime - myMarch.curTime);
			CountDownText =  ExlDataMgr.GetText(3927);//"倒计时："
			var marchY = World.Instance.GetWorldMarchMgr(myMarch.marchId);
			if( marchY != null )
			{
				Vector3 pos = marchY.MarchGotoPosition;
				// Centers the camera 100 pixels above the march's destination position every
				// frame, so the view follows the march.
				World.Instance.GotoPixelPosition( pos.x,pos.y + 100, false, false ,false,false);
			}
		}
	}
	
	private void UpdatePVEAnimation()
	{
		// Keeps the camera 100 pixels above the panel's parent for as long as the PVE countdown
		// runs.
		Vector3 pos = gameObject.transform.parent.localPosition;
		World.Instance.GotoPixelPosition( pos.x,pos.y + 100, false, false ,false,false);
	}

	
	//开启按钮动画
	private void InitTweennAnimation()
	{
		// Each tween is reset before PlayForward, so reopening starts from the first frame instead
		// of staying at the end. Call it after a Show method, because SetTweenPosition decides
		// which buttons are active and sets their end positions.
		CircleTA.ResetToBeginning();
		CircleTS.ResetToBeginning();
		PowerTA.ResetToBeginning();
		PowerTP.ResetToBeginning();
		ButtonTA.ResetToBeginning();
		float duration = 0.075f;
		// Every button gets the 0.075 s duration, but only active buttons are reset and played.
		for (int i = 0; i < ButtonTP.Length; i++) 
		{
			if (ButtonTP[i].gameObject.activeSelf)
			{
				ButtonTP[i].ResetToBeginning();
			}
			ButtonTP[i].duration = duration;
		}
		
		CircleTA.duration = duration;
		CircleTA.PlayForward();
		CircleTS.duration = duration;
		CircleTS.PlayForward();
		PowerTA.duration = duration;
		PowerTA.PlayForward();
		PowerTP.duration = duration;
		PowerTP.PlayForward();
		ButtonTA.duration = duration;
		ButtonTA.PlayForward();
		
		ResNameTA.ResetToBeginning();
		ResNameTP.ResetToBeginning();
		ResNameTA.duration = duration;
		ResNameTA.PlayForward();
		ResNameTP.duration = duration;
		ResNameTP.PlayForward();
		for (int i = 0; i < ButtonTP.Length; i++)
		{
			if (ButtonTP[i].gameObject.activeSelf)
			{
				ButtonTP[i].PlayForward();
			}
		}
	}

	//非行军
	public void InitResInfo(WorldLandData data, PBRss info)
	{
		// Entry point for tapped tiles. It resets all mode state, hides every button, then
		// branches on the record type to a Show method that reactivates the right buttons. data
		// must not be null.
		OccupyType = 0;
		// Resetting this flag stops S2CShipHelpSuccess from opening the army window unless
		// OnSuppotArmy2 has cleared it since.
		Singleton<Game>.Instance.IsAllianceShipHelp = true;
		OutCircle.SetActive(true);
		MarchInfoOb.SetActive(false);
		ResInfoOb.SetActive(true);
		StartCountDown = false;
		isMarchAnimation = false;
		ISPVE = false;
		MarchSeclectIcon.SetActive(false);
		myMarch = null;
		Res = info;
		if (Res != null)
		{
			level = Res.level;
		}
		myData = data;
		PowerAndKill.text = string.Empty;    
		PowerAndkillBG.SetActive(false);
		for (int i = 0; i < ButtonTP.Length; i++)
		{
			ButtonTP[i].gameObject.SetActive(false);
		}

		// The label shows view coordinates converted from the tile's unit indices.
		WorldUnit point = World.TransformUnitToViewUnit( data.xIndex, data.yIndex);
		LocationLabel.text = "("+point.x+","+point.y+")";
		// With no record, empty land gets buttons when there is no land data or the land type is
		// not NONE. A NONE tile shows no buttons.
		if (data.res == null)
		{
			if (data.Data == null || data.Data.landType != (int)WorldLandType.LAND_TYPE_NONE )
			{
				ShowEmptyLand( data);
			}
		}
		else if (data.res.type == (int)WorldResType.RESTYPE_ACITY)
		{
			ShowCity();
		}
		else if (data.res.type == (int)WorldResType.RESTYPE_STATIONED)
		{
			Showstationed(data);
		}
		else if (data.res.type == (int)WorldResType.RESTYPE_RUIN)
		{
		}
		else if (data.res.type >= 7 && data.res.type <= 10)
		{
			ShowRes(data);
		}
		else if( data.res.type == (int)WorldResType.RESTYPE_ALLBUILDING )//联盟建筑
		{
			ShowAllianceBuilding(data);
		}
		else if(data.res.type == (int)WorldResType.RESTYPE_LITTLEWONDER)//迷你奇迹
		{
			ShowLittleWonder(data);
		}
		// Played after the layout is chosen, so only the buttons activated above animate to their
		// new positions. The pirate finger guide is closed afterwards.
		InitTweennAnimation();
		PriateFinger.ClosePirateFinger();
	}
	
	//行军
	public void StartInitMarch(PBMarchInfo marchinfo)
	{
		// Restarts the march and name tweens, fills the march view, then plays the shared opening
		// tweens.
		OutCircle.SetActive(true);
		MarchTA.ResetToBeginning();
		MarchTP.ResetToBeginning();
		MarchTP.PlayForward();
		MarchTA.PlayForward();
		
		ResNameTA.ResetToBeginning();
		ResNameTP.ResetToBeginning();
		ResNameTA.PlayForward();
		ResNameTP.PlayForward();
		InitMarch(marchinfo);
		InitTweennAnimation();
	}
	
	//PVE
	public void StartInitPVEAttack(S2CPirate PVEInfo)
	{
		// Same sequence as StartInitMarch, but for a PVE pirate attack.
		OutCircle.SetActive(true);
		MarchTA.ResetToBeginning();
		MarchTP.ResetToBeginning();
		MarchTP.PlayForward();
		MarchTA.PlayForward();
		
		ResNameTA.ResetToBeginning();
		ResNameTP.ResetToBeginning();
		ResNameTA.PlayForward();
		ResNameTP.PlayForward();
		InitPVEAttack(PVEInfo);
		InitTweennAnimation();
	}
	
	private void InitMarch(PBMarchInfo marchinfo)
	{
		// Sets the march-mode flags first. Even if MarchInfoOb is missing and the method returns
		// early, Update still follows the march.
		LocationBg.height = 55;
		isMarchAnimation = true;
		OccupyType = 0;
		StartCountDown = true;
		ISPVE = false;
		myMarch = marchinfo;
		if (MarchInfoOb == null)
		{
			return;
		}
		MarchInfoOb.SetActive(true);
		ResInfoOb.SetActive(false);
		MarchSeclectIcon.SetActive(false);
		for (int i = 0; i < ButtonTP.Length; i++)
		{
			ButtonTP[i].gameObject.SetActive(false);
		}
		ResNumAll.SetActive(false);
		ResName.gameObject.SetActive(true);
		// Example: tag "ABC" and hero name "Hero" show "(ABC)Hero"; without a tag, only the hero
		// name is shown.
		if (!string.IsNullOrEmpty(marchinfo.originAllianceTag))
		{
			ResName.text = "("+marchinfo.originAllianceTag +")"+ marchinfo.heroName;
		}
		else
		{
			ResName.text = marchinfo.heroName;
		}
		// Only the player's own march gets the outer circle and action buttons. Others get a green
		// name for alliance members and grey for the rest.
		if (myMarch.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
		{
			OutCircle.SetActive(true);
			ResName.color = new Color(238 /255f, 108 /255f, 10 /255f);//橙
			AddIconPrefab ();
		}
		else
		{
			OutCircle.SetActive(false);
			if (Game.AlliancesMgr.isInMyAlliance(marchinfo.roleId))
			{
				ResName.color = new Color(96 /255f, 166 /255f, 44 /255f);//绿
			}
			else
			{
				ResName.color = new Color(219 /255f, 212 /255f, 206 /255f);//灰
			}
		}
	}
	
	private void InitPVEAttack(S2CPirate PVEInfo)
	{
		LocationBg.height = 55;
		isMarchAnimation = false;
		ISPVE = true;
		StartCountDown = true;
		MarchInfoOb.SetActive(true);
		ResInfoOb.SetActive(false);
		MarchSeclectIcon.SetActive(false);
		for (int i = 0; i < ButtonTP.Length; i++)
		{
			ButtonTP[i].gameObject.SetActive(false);
		}
		ResNumAll.SetActive(false);
		ResName.gameObject.SetActive(true);
		// The pirate name id is num*21+level. For example, num 2 and level 3 look up id 45.
		ResName.text = ExlField_PirateData.GetPirateNameByID( PVEInfo.num*21+PVEInfo.level);
		ResName.color = Color.white;
		OutCircle.SetActive(false);
		
		// Copies the countdown from the entry with the same start time. If several match, the last
		// one wins; if none match, CountDown keeps its previous value.
		foreach (PirateAnimationData info in Game.PirateMgr.PVEInforList)
		{
			if( info.PVEInfo.startTime == PVEInfo.startTime )
			{
				CountDown = info.GetCountDown();
			}
		}
	}
	
	//行军外圈
	private void AddIconPrefab ()
	{
		// Plays the select-ring tweens and lays out buttons by march type and retreat state. A
		// retreating march loses the options the others show. It then rebuilds the icon ring from
		// the MarchIcon table.
		MarchSelectIconTA.ResetToBeginning();
		MarchSelectIconTS.ResetToBeginning();
		MarchSelectIconTA.PlayForward();
		MarchSelectIconTS.PlayForward();
		MarchSeclectIcon.SetActive(true);
		if (myMarch.marchType == 11)
		{
			if (myMarch.state == (int)MarchState.MARCH_STATE_RETREAT)
			{
				SetTweenPosition(ButtonTP[12],Position1_1);	
				//按钮发出位置
				SetAllarrows(1);
			}
			else
			{
				SetTweenPosition(ButtonTP[9],Position2_1);
				SetTweenPosition(ButtonTP[12],Position2_2);
				SetAllarrows(2);
			}
		}
		else if (myMarch.marchType == 9)
		{
			if (myMarch.state == (int)MarchState.MARCH_STATE_RETREAT)
			{
				SetTweenPosition(ButtonTP[12],Position1_1);	
				//按钮发出位置
				SetAllarrows(1);
			}
			else
			{
				SetTweenPosition(ButtonTP[9],Position2_1);
				SetTweenPosition(ButtonTP[12],Position2_2);
				SetAllarrows(2);
			}
			
		}
		else
		{
			if (myMarch.state == (int)MarchState.MARCH_STATE_RETREAT)
			{
				SetTweenPosition(ButtonTP[12],Position2_1);
				SetTweenPosition(ButtonTP[17],Position2_2);
				SetAllarrows(2);
			}
			else
			{
				SetTweenPosition(ButtonTP[9],Position3_1);
				SetTweenPosition(ButtonTP[12],Position3_2);
				SetTweenPosition(ButtonTP[17],Position3_3);
				SetAllarrows(3);
			}
		}
		// Earlier icons are removed first, because MarchChangeEvt can re-run InitMarch and add a
		// second ring.
		if (MarchSeclectIconParent.transform.childCount != 0)
		{
			NGUITools.ClearChildren(MarchSeclectIconParent.transform,false);
		}
		GameObject pre = GameAssetCache.LoadPrefab( "Prefabs/WorldUI/WorldMyMarchSelectItem" ) as GameObject;
		bool isalliance = false;
		if( !string.IsNullOrEmpty( myMarch.originAllianceTag ) )
		{
			isalliance = true;
		}
		int count = 0;
		// Rows with IfAlliance 0 always get an icon; rows with 1 only when the march has an
		// alliance tag. count grows only for added icons, so positions stay consecutive.
		for (int i = 0; i < ExlDataMgr.MarchIcon.GetRowCount(); i++)
		{
			var row = ExlDataMgr.MarchIcon.GetRowByIndex(i);
			if (row != null)
			{
				
				if ( (int)row.GetRowField(ExlField_MarchIcon.IfAlliance ) == 0)
				{
					count ++;
					AddChildIcon(count,row , pre ,isalliance);
				}
				else if ((int)row.GetRowField(ExlField_MarchIcon.IfAlliance )==1)
				{
					if (isalliance)
					{
						count ++;
						AddChildIcon(count,row , pre ,isalliance);
					}
				}
			}
		}		
	}
	//添加外圈按钮子预置
	private void AddChildIcon(int index,ExlRow line , GameObject ChildObj , bool isalliance)
	{
		GameObject gameob  = null;
		gameob = NGUITools.AddChild(MarchSeclectIconParent , ChildObj);
		WorldMyMarchSelectItem WMMSI = gameob.GetComponent<WorldMyMarchSelectItem>();
		// Icons sit 80 apart in two rows. With an alliance, indices 1 to 4 go at x -120, -40, 40,
		// 120 on y 40, and index 5 wraps to x -80 on y -40. Without one, indices 1 to 3 go at -80,
		// 0, 80, and index 4 wraps to -80 below.
		if (isalliance&&index<=4)
		{
			gameob.transform.localPosition = new Vector3(80 * index - 200,40,0);
		}
		else if (!isalliance&&index<=3)
		{
			gameob.transform.localPosition = new Vector3(80 * index - 160,40,0);
		}
		else
		{
			if (isalliance)
			{
				index -= 4;
			}
			else
			{
				index -= 3;
			}	
			gameob.transform.localPosition = new Vector3(80 * index - 160,-40,0);
		}
		WMMSI.Init(line , myMarch);
	}

	
	public void CloseWorldResAndFalse( PBPoint point)
	{
		// Closes only when the shown record sits at that point. With no record, nothing happens.
		// point must not be null.
		if( Res != null && Res.point.x == point.x && Res.point.y == point.y )
		{
			CloseWorldResAndFalse();
		}
	}
	
	public void CloseWorldResAndFalse()
	{
		// Stops the countdown and blocks march updates, then plays a 0.18 s close tween whose end
		// sends "SetFalse" to this object.
		StartCountDown = false;
		SetFalseing = true;
		float time = 0.18f;
		CloseTS.duration = time;
		CloseTS.callWhenFinished = "SetFalse";
		CloseTS.eventReceiver = gameObject;
		CloseTS.PlayForward();
		CloseWorldRes();
	}
	
	private void CloseWorldRes()
	{
		// Plays the close tween without changing its callback or duration. The callback fires only
		// when the tween ends, so a handler can still set it right after this call.
		CloseTS.PlayForward();
	}
	public void SetFalse()
	{
		// Deactivating the object runs OnDisable, which unbinds the events.
		gameObject.SetActive(false);
	}
	
	//空地
	private void ShowEmptyLand( WorldLandData data)
	{
		// Keeps the tile for OnOccupy2 and RemoveAllianceBuilding. The occupy button is always
		// shown, and its label is set to the occupy text.
		Landdata = data;
		LocationBg.height = 55;
		ResName.gameObject.SetActive(false);
		ResNumAll.SetActive(false);
		OcuubtnLabel.text =  ExlDataMgr.GetText(3928);//"占领"
		bool isInalli = false;
		if (Game.AlliancesMgr.AllianceState)
		{
			// Extra options appear only when the alliance info's role_id equals the player's own
			// role id.
			if (Game.AlliancesMgr.AllianceInfo.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
			{
				// && binds tighter than ||, so this reads as: land data exists and is not a ruin,
				// or no land data exists.
				if (data.Data != null && data.Data.landType != (int)WorldLandType.LAND_TYPE_RUIN||data.Data == null)	
				{
					isInalli = true;
					//占领
					if (Game.CityMgr.BuildLevel( BuildingType.CVBase ) < 8)
					{
						SetTweenPosition(ButtonTP[22],Position2_1);
						SetTweenPosition(ButtonTP[15],Position2_2);
						SetAllarrows(2);
					}
					else
					{
						SetTweenPosition(ButtonTP[7],Position3_1);
						SetTweenPosition(ButtonTP[22],Position3_2);
						SetTweenPosition(ButtonTP[15],Position3_3);
						SetAllarrows(3);
					}
					// The alliance-building label switches text depending on whether the alliance
					// already has a tower point.
					if (Game.AlliancesMgr.AllianceInfo.towerPoint == null)
					{
						AllianceBuildingLabel.text = ExlDataMgr.GetText(3960);
					}
					else
					{
						AllianceBuildingLabel.text = ExlDataMgr.GetText(3961);
					}
				}
			}
		}
		// Other players get the occupy button, plus button 7 when base level is at least 8.
		if (!isInalli)
		{
			if (Game.CityMgr.BuildLevel( BuildingType.CVBase )< 8)
			{
				SetTweenPosition(ButtonTP[15],Position1_1);
				SetAllarrows(1);
			}
			else
			{
				SetTweenPosition(ButtonTP[7],Position2_1);
				SetTweenPosition(ButtonTP[15],Position2_2);
				SetAllarrows(2);
			}
		}
	}
	
	//主城
	private void ShowCity()
	{
		ResName.gameObject.SetActive(false);
		ResNumAll.SetActive(false);
		LocationBg.height = 55;
		// For cities, GetType is always 1 (own), 2 (alliance member) or 3 (other), so no city
		// falls through without buttons.
		int Type = GetType(Res);
		if (Type == 1)
		{
			SetTweenPosition(ButtonTP[4],Position1_1);
			//按钮发出位置
			SetAllarrows(1);
		}
		else if (Type == 2)
		{
			SetTweenPosition(ButtonTP[13],Position3_1);
			SetTweenPosition(ButtonTP[14],Position3_2);
			SetTweenPosition(ButtonTP[10],Position3_3);
			SetAllarrows(3);
		}
		else if (Type == 3)
		{
			// Another player's city gets button 8 as a fourth option only when GetAlliAnceState
			// returns 1.
			int state = GetAlliAnceState(Res);
			if (state == 1)
			{
				SetTweenPosition(ButtonTP[21],Position4_1);
				SetTweenPosition(ButtonTP[11],Position4_2);
				SetTweenPosition(ButtonTP[8],Position4_3);
				SetTweenPosition(ButtonTP[10],Position4_4);
				SetAllarrows(4);
			}
			else
			{
				SetTweenPosition(ButtonTP[21],Position3_1);
				SetTweenPosition(ButtonTP[11],Position3_2);
				SetTweenPosition(ButtonTP[10],Position3_3);
				SetAllarrows(3);
			}
		}
	}
	
	//驻扎
	private void Showstationed(WorldLandData data)
	{
		ResNumAll.SetActive(false);
		LocationBg.height = 55;
		
		string Name2 = string.Empty;
		// A non-empty alliance tag is shown in parentheses before the role name, for example
		// "(ABC)Name".
		if ( string.IsNullOrEmpty( Res.allianceTag ))//如果不是联盟
		{
			Name2 = Res.roleName;
		}
		else
		{
			//如果是联盟
			Name2 = "(" + Res.allianceTag + ")" + Res.roleName;
		}
		ResName.gameObject.SetActive(true);
		ResName.text = Name2;
		// GetType never returns 0 for a station, so one of the three branches always runs.
		int Type = GetType(Res);
		if ( Type == 1)//是自己的
		{
			ResName.color = new Color(238 /255f, 108 /255f, 10 /255f);//橙
			//召回撤退
			SetTweenPosition(ButtonTP[5],Position2_1);
			//查看据点信息
			SetTweenPosition(ButtonTP[17],Position2_2);
			SetAllarrows(2);
		}
		else if ( Type == 2)//是本联盟
		{
			ResName.color = new Color(96 /255f, 166 /255f, 44 /255f);//绿 
			SetTweenPosition(ButtonTP[10],Position1_1);
			SetAllarrows(1);
		}
		else if ( Type == 3)//不是自己的
		{
			ResName.color = new Color(219 /255f, 212 /255f, 206 /255f);//灰
			SetTweenPosition(ButtonTP[21],Position3_1);
			SetTweenPosition(ButtonTP[11],Position3_2);
			SetTweenPosition(ButtonTP[10],Position3_3);
			SetAllarrows(3);
		}
		
	}
	//世界奇迹
	private void ShowWonder()
	{
		// Does nothing until InitWonder has stored the wonder.
		if( Wonder == null )
		{
			return;
		}
		ResNumAll.SetActive(false);
		// The non-zero check stops an unowned wonder (id 0) from matching a player whose alliance
		// id is also 0.
		if (Res.allianceId != 0 && Res.allianceId == Game.AlliancesMgr.AllianceInfo.id)
		{
			// In the PVE_ATTRACT state, button 13 is dropped for the owning alliance, and 11 and
			// 19 are dropped for everyone else.
			if (Res.state != (int)MarchState.MARCH_STATE_PVE_ATTRACT)
			{
				SetTweenPosition(ButtonTP[13],Position4_1);
				SetTweenPosition(ButtonTP[18],Position4_2);
				SetTweenPosition(ButtonTP[17],Position4_3);
				SetTweenPosition(ButtonTP[20],Position4_4);
				SetAllarrows(4);
			}
			else
			{
				SetTweenPosition(ButtonTP[18],Position3_1);
				SetTweenPosition(ButtonTP[17],Position3_2);
				SetTweenPosition(ButtonTP[20],Position3_3);
				SetAllarrows(3);
			}
		}
		else
		{
			if (Res.state != (int)MarchState.MARCH_STATE_PVE_ATTRACT)
			{
				SetTweenPosition(ButtonTP[11],Position4_1);
				SetTweenPosition(ButtonTP[18],Position4_2);
				SetTweenPosition(ButtonTP[19],Position4_3);
				SetTweenPosition(ButtonTP[20],Position4_4);
				SetAllarrows(4);
			}
			else
			{
				SetTweenPosition(ButtonTP[18],Position2_1);
				SetTweenPosition(ButtonTP[20],Position2_2);
				SetAllarrows(2);
			}
		}
	}
	
	//资源
	private void ShowRes(WorldLandData data)
	{		
		// The cached collector march is cleared so UpdateLeftCount looks up the march for this
		// point. The background is 82 high instead of 55 to fit the resource count row.
		Resmarch = null;
		LocationBg.height = 82;
		ResNumAll.SetActive(true);
		ExlRow row = GetWorldBuildingRowData(Res.type);
		switch (Res.type)
		{
		case 7://电力
			ResSprite.spriteName = "ZY-electric";
			break;
		case 8://石油
			ResSprite.spriteName = "ZY-oil";
			break;
		case 9://铀矿
			ResSprite.spriteName = "ZY-uranium";
			break;
		default://稀土
			ResSprite.spriteName = "TY-goldsmall";
			break;
		}
		ResSprite.MakePixelPerfect();
		ResNum.text = GameCoinUtil.ToQianFenHaoString((long)Res.leftCount);
		// 0 means the point is not being collected, so it shows occupy and button 16 with no
		// countdown. 1 to 3 start the countdown, which lets UpdateLeftCount show collection
		// progress.
		int Type = GetType(Res);
		//收集
		if (Type == 0)
		{
			StartCountDown = false;
			OccupyType = 0;
			ResName.gameObject.SetActive(false);
			SetTweenPosition(ButtonTP[7],Position2_1);
			OcuubtnLabel.text = ExlDataMgr.GetText(3922);
			SetTweenPosition(ButtonTP[16],Position2_2);
			SetAllarrows(2);
		}
		//是自己的
		else if (Type == 1)
		{
			StartCountDown = true;
			OccupyType = 1;
			
			SetTweenPosition(ButtonTP[5],Position3_1);
			SetTweenPosition(ButtonTP[17],Position3_2);
			SetTweenPosition(ButtonTP[16],Position3_3);
			SetAllarrows(3);
			string Name2 = string.Empty;
			if ( string.IsNullOrEmpty( Res.allianceTag ))//如果不是联盟
			{
				Name2 = Res.roleName;
			}
			else
			{
				//如果是联盟
				Name2 = "(" + Res.allianceTag + ")" + Res.roleName;
			}
			ResName.gameObject.SetActive(true);
			ResName.text = Name2;
			ResName.color = new Color(238 /255f, 108 /255f, 10 /255f);//橙
		}
		//本联盟
		else if (Type == 2)
		{
			StartCountDown = true;
			OccupyType = 2;
			
			SetTweenPosition(ButtonTP[10],Position2_1);
			SetTweenPosition(ButtonTP[16],Position2_2);
			SetAllarrows(2);
			string Name2 = string.Empty;
			if ( string.IsNullOrEmpty( Res.allianceTag ))//如果不是联盟
			{
				Name2 = Res.roleName;
			}
			else
			{
				//如果是联盟
				Name2 = "(" + Res.allianceTag + ")" + Res.roleName;
			}
			ResName.gameObject.SetActive(true);
			ResName.text = Name2;
			ResName.color = new Color(96 /255f, 166 /255f, 44 /255f);//绿
		}
		//非联盟
		else if (Type == 3)
		{
			StartCountDown = true;
			OccupyType = 3;
			SetTweenPosition(ButtonTP[21],Position4_1); // 侦查
			SetTweenPosition(ButtonTP[11],Position4_2);
			SetTweenPosition(ButtonTP[10],Position4_3);
			SetTweenPosition(ButtonTP[16],Position4_4);
			SetAllarrows(4);
			string Name2 = string.Empty;
			if ( string.IsNullOrEmpty( Res.allianceTag ))//如果不是联盟
			{
				Name2 = Res.roleName;
			}
			else
			{
				//如果是联盟
				Name2 = "(" + Res.allianceTag + ")" + Res.roleName;
			}
			ResName.gameObject.SetActive(true);
			ResName.text = Name2;
			ResName.color = new Color(219 /255f, 212 /255f, 206 /255f);//灰
		}
	}
	
	//联盟建筑
	private void ShowAllianceBuilding(WorldLandData data)
	{
		LocationBg.height = 55;
		ResName.gameObject.SetActive(false);
		ResNumAll.SetActive(false);
		// Buttons appear only for the player's own alliance. Everyone else sees the bare panel.
		if( Game.AlliancesMgr.AllianceState == true && Game.AlliancesMgr.AllianceInfo.id == Res.allianceId )
		{
			//获取buffer
			SetTweenPosition(ButtonTP[23],Position3_2);
			//查看
			SetTweenPosition(ButtonTP[24],Position3_3);
			//拆除
			SetTweenPosition(ButtonTP[25],Position3_1);
			SetAllarrows(3);
		}
	}
	
	//迷你奇迹
	private void ShowLittleWonder(WorldLandData data)
	{
		LocationBg.height = 55;
		ResName.gameObject.SetActive(false);
		ResNumAll.SetActive(false);
		// The owner's name is shown only when an alliance holds the wonder. Orange marks the
		// player, green the player's alliance, and grey anyone else.
		if( Res.allianceId <= 0 )
		{
			ResName.gameObject.SetActive(false);
		}
		else
		{
			ResName.gameObject.SetActive(true);
			ResName.text = "(" + Res.allianceTag + ")" + Res.roleName;
			if(Res.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
			{
				ResName.color = new Color(238 /255f, 108 /255f, 10 /255f);//橙
			}
			else if(Game.AlliancesMgr.AllianceState && Res.allianceId == Game.AlliancesMgr.AllianceInfo.id)
			{
				ResName.color = new Color(96 /255f, 166 /255f, 44 /255f);//绿
			}
			else
			{
				ResName.color = new Color(219 /255f, 212 /255f, 206 /255f);//灰
			}
		}
		// Without a tile record, the buttons, icon and label are left unset.
		if( data == null || data.res == null )
		{
			return;
		}
		// The DONE state shows no buttons; TRIBE2 shows four, adding 27; any other state shows
		// three.
		if( data.res.state == (int)MarchState.MARCH_STATE_DONE )
		{
		}
		else if( data.res.state == (int)MarchState.MARCH_STATE_TRIBE2 )
		{
			SetTweenPosition(ButtonTP[26],Position4_1);
			SetTweenPosition(ButtonTP[27],Position4_2);
			SetTweenPosition(ButtonTP[28],Position4_3);
			SetTweenPosition(ButtonTP[29],Position4_4);
			SetAllarrows(4);
		}
		else
		{
			SetTweenPosition(ButtonTP[26],Position3_1);
			SetTweenPosition(ButtonTP[28],Position3_2);
			SetTweenPosition(ButtonTP[29],Position3_3);
			SetAllarrows(3);
		}
		
		//判断是哪种建筑
		if( Game.AlliancesMgr.AllianceState == true && Game.AlliancesMgr.AllianceInfo.id == data.res.allianceId )
		{
			LittleWonderIcon.spriteName = "SJ-yuanjunzhiyuan";
			LittleWonderAttackLabel.text = ExlDataMgr.GetText(7003);
		}
		else
		{
			LittleWonderIcon.spriteName = "SJ-gongji";
			LittleWonderAttackLabel.text = ExlDataMgr.GetText(7004);
		}
	}
	
	//获取据点表id	
	private ExlRow GetWorldBuildingRowData(int type)
	{
		// Linear scan that returns the first row whose building type equals type, or null when no
		// row matches.
		for (int i = 0; i < ExlDataMgr.WorldBuilding.GetRowCount(); i++)
		{
			var row = ExlDataMgr.WorldBuilding.GetRowByIndex(i);
			int data = (int)row.GetRowField(ExlField_WorldBuilding.WorldBuildingType);
			if (data == type)
			{
				return row;
			}
		}
		return null;
	}
	
	//按钮发出位置
	private void SetAllarrows(int count)
	{
		// Shows and places only the arrows used by this layout. Arrows left from a previous layout
		// are hidden beforehand by InitResInfo or InitMarch, not here. Counts outside 1 to 4 place
		// nothing.
		switch (count)
		{
		case 1:
			// A single button uses arrow 2, turned 90 degrees and placed at (0, 43) below the top
			// slot.
			ButtonTP[2].gameObject.transform.localEulerAngles = new Vector3(0, 0, 90);
			SetTweenPosition(ButtonTP[2],PositionArrows3);
			break;
		case 2:
			ButtonTP[0].gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
			ButtonTP[1].gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
			SetTweenPosition(ButtonTP[0],PositionArrows1);
			SetTweenPosition(ButtonTP[1],PositionArrows2);
			break;
		case 3:
			ButtonTP[0].gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
			ButtonTP[1].gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
			ButtonTP[2].gameObject.transform.localEulerAngles = new Vector3(0, 0, 90);
			SetTweenPosition(ButtonTP[0],PositionArrows1);
			SetTweenPosition(ButtonTP[1],PositionArrows2);
			SetTweenPosition(ButtonTP[2],PositionArrows3);
			break;
		case 4:
			// The four-button layout tilts arrows 0 and 1 by plus and minus 8 degrees, and turns 2
			// and 3 to 45 and 315 degrees, toward the upper slots.
			ButtonTP[0].gameObject.transform.localEulerAngles = new Vector3(0, 0, 8);
			ButtonTP[1].gameObject.transform.localEulerAngles = new Vector3(0, 0, -8);
			ButtonTP[2].gameObject.transform.localEulerAngles = new Vector3(0, 0, 45);
			ButtonTP[3].gameObject.transform.localEulerAngles = new Vector3(0, 0, 315);
			SetTweenPosition(ButtonTP[0],PositionArrows4_1);
			SetTweenPosition(ButtonTP[1],PositionArrows4_2);
			SetTweenPosition(ButtonTP[2],PositionArrows4_3);
			SetTweenPosition(ButtonTP[3],PositionArrows4_4);
			break;
		}
	}
	
	//改变TP值但保证动画重新播放
	private void SetTweenPosition(TweenPosition tp , Vector3 temp)
	{
		// Only activates the object and sets the end point. The move happens when
		// InitTweennAnimation resets the tween and plays it.
		tp.gameObject.SetActive(true);
		tp.to = temp;
	}
	
	private void SetPowerAndKillLabel(string temp)
	{
		// Also shows the background behind the label.
		PowerAndKill.text = temp;
		PowerAndkillBG.SetActive(true);
	}
	/// <summary>
	/// 获取资源点状态,PBRss
	/// 0为无人占领,1为自己,2为本联盟,3为别的玩家
	/// </summary>
	private int GetType(PBRss rss)
	{
		// && binds tighter than ||. A record counts as held if it is a type above 4 in COLLECT1,
		// or any city or station. Example: type 8 in COLLECT1 owned by an alliance member gives 2;
		// the same point in another state gives 0.
		int type = 0;
		if (rss.state == (int)MarchState.MARCH_STATE_COLLECT1 && rss.type > 4 || (rss.type == (int)WorldResType.RESTYPE_ACITY 
			|| rss.type == (int)WorldResType.RESTYPE_STATIONED))
		{
			if (rss.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
			{
				type = 1;
			}
			else if (Game.AlliancesMgr.isInMyAlliance(rss.roleId))
			{
				type = 2;
			}
			else
			{
				type = 3;
			}
		}
		return type;
	}
	
	/// <summary>
	/// 获取联盟状况,PBRss
	/// 1为双方均有联盟,2为对方无联盟,3为自己无联盟,4为双方均无联盟
	/// </summary>
	private int GetAlliAnceState(PBRss rss)
	{
		// Starts at 1, meaning both sides have an alliance, and checks alliance names rather than
		// ids. Example: player in an alliance and target with an empty name gives 2. Player
		// without one and target with one gives 3. Neither gives 4.
		int type = 1;
		if (Game.AlliancesMgr.AllianceState&&string.IsNullOrEmpty(rss.allianceName))
		{
			type = 2;
		}
		if (!Game.AlliancesMgr.AllianceState && !string.IsNullOrEmpty(rss.allianceName))
		{
			type = 3;
		}
		if (!Game.AlliancesMgr.AllianceState && string.IsNullOrEmpty(rss.allianceName))
		{
			type = 4;
		}
		return type;
	}
	
	//点击占领
	public void OnOccupy()
	{
		// Starts the close tween and has it call OnOccupy2 when finished. The other click handlers
		// below follow the same pattern with their own "...2" method.
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnOccupy2";
		CloseTS.eventReceiver = gameObject;
	}

	public void OnOccupy2()
	{
		// Refuses ruins with no record. Then it checks the distance limit, read by parsing config
		// arg 10, which throws if that value is not a number. A held point goes straight on; empty
		// land asks for confirmation first.
		SetFalse();
		if( Landdata != null && 
			Res == null && 
			Landdata.Data != null && 
			Landdata.Data.landType == (int)WorldLandType.LAND_TYPE_RUIN )/*是废墟*/
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127012,false);
		}
		else
		{
			if ( GetDistance() > int.Parse(ExlField_GameConfig.GetArg1(10)))
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-16017, false, int.Parse(ExlField_GameConfig.GetArg1(10)));
			}
			else
			{
				if (Res != null)
				{
					OnOccupy3(null);
				}
				else
				{
					MessageCase mc = new MessageCase();
					mc.Show(ExlDataMgr.GetText(2000174), WorldUIMain.Instance.CenterCityUI,OnOccupy3);//"确定要占领吗？"
				}				
			}
		}
	}
	
	/// <summary>
	/// Has the object signature of a MessageCase callback and ignores its argument. It hands the
	/// tile to the world UI's occupy flow.
	/// </summary>
	private void OnOccupy3(object obj)
	{
		WorldUIMain.Instance.OnOccupy(myData);
	}
	
	//点击传送
	public void OnTeleport()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnTeleport2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void OnTeleport2()
	{
		// Converts the tile to land coordinates, then checks whether teleport is allowed.
		// Teleporting to a ruin is refused while the OTHER_UNABLEIN buff is active.
		SetFalse();
		WorldUnit pos = World.TransformUnitToLand( myData.xIndex, myData.yIndex);
		if( Game.MyMarchListMgr.CanTeleport() == false )
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127013,false);
			return;
		}
		if( myData.Data != null && myData.Data.landType == (int)WorldLandType.LAND_TYPE_RUIN )
		{
			//传送到废墟
			if( Game.BufferMgr.IsContainsBuff( BoostsEnum.OTHER_UNABLEIN ) )
			{
				net_pb.PBBoostsLimitCount bufferData = BufferMgr.GetBufferByID(45, BufferEnums.ITEM_USE);
				string str = ExlDataMgr.GetText(183);//"全军出击,尚未回城,不能传送到该地块"
				if( bufferData != null )
				{
					// Remaining seconds are end_time minus server ms/1000, made non-negative by
					// Abs. Example: end 1,000,600 and server time 1,000,000,000 ms give 600. That
					// time is put into the message text.
					int countdown = (int)(Mathf.Abs((float)((float)(bufferData.end_time - Game.GetServerTimeMs() / 1000))));
					string desc =  DateTimeExtend.ToSmartTimeFormatString(countdown);
					str = string.Format( str , desc);
				}
				ErrorBox.InitErrorBox(str);
				return;
			}
		}
		OnTeleportGo(pos);
	}
	
	
	private void OnTeleportGo(object obj)
	{
		// Reuses the open teleport panel if there is one. Otherwise it loads the prefab under the
		// world name parent and starts it with the same position.
		if (Worldteleport.Instance == null)
		{
			
			var m_PanelPrefab = (GameObject)GameAssetCache.LoadPrefab( "Prefabs/World/Worldteleport" , false/*不缓存*/, true);
			GameObject gameob  = NGUITools.AddChild(World.Instance.WorldNameParent , m_PanelPrefab);
			Worldteleport WorldResou =  gameob.GetComponent<Worldteleport>();
			WorldResou.InitWorldteleport(obj);
		}
		else
		{
			Worldteleport.Instance.gameObject.SetActive(true);
			Worldteleport.Instance.InitWorldteleport(obj);
		}
	}
	
	//点击攻击后续UI
	public void OnAttack()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnAttack2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void OnAttack2()
	{
		// Checks distance first, then the target's peace protection, then opens the attack flow
		// with the record and tile indices.
		SetFalse();
		if( GetDistance() > int.Parse(ExlField_GameConfig.GetArg1(10)))
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-16017, false, int.Parse(ExlField_GameConfig.GetArg1(10)));
		}
		else if (IsCityInProtect())
		{
			//提示对方城市正在保护
			MessageCase mc = new MessageCase();
			mc.ShowSingleBtn(ExlDataMgr.GetText(1203), WorldUIMain.Instance.CenterCityUI);
		}
		else
		{
			WorldUIMain.Instance.OnWorldAttack(Res,myData.xIndex , myData.yIndex);
		}
	}

	//行军数量是否未达上限
	private bool ifMaxMarchSlots()
	{
		// Returns true while there is room for another march. Example: a boost total of 3 slots
		// and 2 counted marches give true.
		int SlotsCount =  Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(55);
		int MarchCount = GetMarchCount();
		if (MarchCount < SlotsCount)
		{
			return true;
		}
		return false;
	}
	//行军管理器那里要用
	private int GetMarchCount()
	{
		// Counts the player's marches in the underway, collecting, retreating or stationed states.
		// Marches in other states do not use a slot.
		int count = 0;
		foreach(KeyValuePair<int, PBMarchInfo> kvp in Game.MyMarchListMgr.MyBattleMarchInfoList)
		{
			if (kvp.Value.state == (int)MarchState.MARCH_STATE_AFOOT
			    ||kvp.Value.state == (int)MarchState.MARCH_STATE_COLLECT1
				||kvp.Value.state == (int)MarchState.MARCH_STATE_COLLECT2
				||kvp.Value.state == (int)MarchState.MARCH_STATE_COLLECT3
				||kvp.Value.state == (int)MarchState.MARCH_STATE_RETREAT
				||kvp.Value.state == (int)MarchState.MARCH_STATE_STATIONED)
			{
				count ++;
			}
		}
		return count;
	}
	
	//点击集结
	public void OnRally()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnRally2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void OnRally2()
	{
		// The checks run in order: distance, an existing rally (only one allowed), then alliance
		// rules, so the first failure sets the message shown.
		SetFalse();
		if( GetDistance() > int.Parse(ExlField_GameConfig.GetArg1(10)))
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-16017, false, int.Parse(ExlField_GameConfig.GetArg1(10)));
		}
		else if( Game.MyMarchListMgr.HaveRally() )//判断是否有正在集结中的行军（每个玩家只能有一个集结）
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-120030);//每个玩家只能有一个集结，不能再发起新的集结。
		}
		else
		{
			int state = GetAlliAnceState(Res);
			// Result 2 means the player has an alliance but the target has none.
			if (state == 2)
			{
				//弹出相关提示，提示其不是联盟成员
				MessageCase mc = new MessageCase();
				mc.ShowSingleBtn(ExlDataMgr.GetText(3931), WorldUIMain.Instance.CenterCityUI);
			}
			else if (!Game.AlliancesMgr.AllianceState)
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-15024);
			}
			else
			{
				// A target with a positive roleId is refused if it is in the player's alliance.
				// Other targets need a free march slot instead.
				if (Res.roleId > 0)//是玩家行军
				{
					//判断不是自己
					if (Game.AlliancesMgr.isInMyAlliance(Res.roleId))
					{
						MessageCase mc = new MessageCase();
						mc.ShowSingleBtn(ExlDataMgr.GetText(199), WorldUIMain.Instance.CenterCityUI);//不可以攻击自己
						return;
					}
				}
				else
				{
					//判断行军数量
					if (!ifMaxMarchSlots())
					{
						MessageCase mc = new MessageCase();
						mc.ShowSingleBtn(ExlDataMgr.GetText(1231), WorldUIMain.Instance.CenterCityUI);//当前已存在的行军未返回，不能发起新的行军
						return;
					}
				}
				if (!Game.CityMgr.IfUnlock( BuildingType.ArtiDock ))//检查兵工厂是否升级
				{
					MessageCase mc = new MessageCase();
					mc.ShowSingleBtn(ExlDataMgr.GetText(1204), WorldUIMain.Instance.CenterCityUI);
				}
				else if (IsCityInProtect())
				{
					//提示对方城市正在保护
					MessageCase mc = new MessageCase();
					mc.ShowSingleBtn(ExlDataMgr.GetText(1203), WorldUIMain.Instance.CenterCityUI);
				}
				else if (Game.BufferMgr.IsMyCityInProtect())
				{
					//提示取消自己的城市保护UI
					MessageCase mc = new MessageCase();
					mc.Show(ExlDataMgr.GetText(1224), WorldUIMain.Instance.CenterCityUI, DoRally);
				}
				else
				{
					DoRally(null);
				}
			}
		}
	}
	
	private void DoRally(object obj)
	{
		// Opens the rally window for the shown record, with the second Init argument false.
		// DoWonderRally passes true.
		var WorldRallyOB = WorldUIMain.Instance.OpenWindows("Prefabs/WorldUI/WorldRallyUI" , false);
		WorldRallyUI WorldRally = WorldRallyOB.GetComponent<WorldRallyUI>();
		WorldRally.Init(Res , false , false);
	}

	
	private bool IsCityInProtect()
	{
		// True if any PEACE buff on the record ends later than the current server second. Example:
		// end_time 1,000,100 at 1,000,000 gives true; expired buffs are ignored. Res must not be
		// null.
		if (Res.buffs != null)
		{
			foreach (PBBoostsLimitCount bufferdata in Res.buffs)
			{
				if (bufferdata.id == (int)BoostsEnum.PEACE)
				{
					long now = Game.GetServerTimeMs() /1000;
					if (now < bufferdata.end_time)
					{
						//对方城市正在保护
						return true;
					}
				}
			}
		}
		return false;
	}
	
	//点击详情
	public void OnRoleInfo()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnRoleInfo2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void OnRoleInfo2()
	{
		SetFalse();
		// Reads the owner from myData.res, not from Res.
		WorldUIMain.Instance.OnProfile(myData.res.roleId , myData.res.userId, myData.res);
	}
	
	//点击撤退
	public void OnGoHome()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnGoHome2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void OnGoHome2()
	{
		// Finds the player's march at the point and asks the server to send it home. If no march
		// is found (-1), nothing happens.
		SetFalse();
		if( myData == null || myData.res == null )
		{
			return;
		}
		//找到对应的行军。
		int marchId = Game.MyMarchListMgr.GetBattleMarchIdByIndex( myData.res.point.x , myData.res.point.y );
		if( marchId == -1)
		{
			return;
		}
		GameSendMsg.C2SMarchGoHome( marchId );
	}
	
	//点击侦查
	public void OnScout()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnScout2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void OnScout2()
	{
		SetFalse();
		// Needs the radar building unlocked and the target within the distance limit.
		if (!Game.CityMgr.IfUnlock(BuildingType.Radar))
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-120036);//需要升级研究院侦查雷达获得侦查功能
		}
		else
		{
			if ( GetDistance() > int.Parse(ExlField_GameConfig.GetArg1(10)))
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-16017, false, int.Parse(ExlField_GameConfig.GetArg1(10)));
			}
			else
			{
				// Res is read here even on the ruin path, so scouting needs a record. && binds
				// tighter than ||, so a ruin is a ruin land type or a ruin record type.
				WorldUnit landPos = World.TransformLandToUnit(Res.point.x, Res.point.y);
				if (myData.Data != null && myData.Data.landType == (int)WorldLandType.LAND_TYPE_RUIN || Res.type == (int)WorldResType.RESTYPE_RUIN)
				{
					//废墟
					WorldUIMain.Instance.OnWorldScout(landPos.x, landPos.y, true, Res.level, Res.roleId);
				}
				else
				{
					// Non-city targets are scouted at the tile indices with the cached level.
					// Cities are checked for peace protection first.
					if (Res.type != (int)WorldResType.RESTYPE_RUIN && Res.type != (int)WorldResType.RESTYPE_ACITY)
					{		
						WorldUIMain.Instance.OnWorldScout(myData.xIndex, myData.yIndex, false, level, Res.roleId);
					}
					else
					{
						if (IsCityInProtect())
						{
							//提示对方城市正在保护
							MessageCase mc = new MessageCase();
							mc.ShowSingleBtn(ExlDataMgr.GetText(1203), WorldUIMain.Instance.CenterCityUI);
						}
						else
						{
							WorldUIMain.Instance.OnWorldScout(landPos.x, landPos.y, false, Res.level, Res.roleId);
						}
					}
				}
			}
		}
	}
	
	//点击收集
	public void OnCollect()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnCollect2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void OnCollect2()
	{
		// Builds the display name for the collect flow. The name can be overwritten: an alliance
		// tag is added, then resources and unnamed points use building name, level text and level.
		SetFalse();		
		string landName = string.Empty;
		if( Res != null )
		{
			landName = Res.roleName;
			if( Res.allianceId != 0 )
			{
				landName = "(" + Res.allianceTag + ")" + landName;
			}
			if( landName == "" || (Res.type >= 7 && Res.type <= 10) )//系统驻扎名字
			{
				landName = ExlField_WorldBuilding.GetBuildingNameByType(Res.type) +" "+ ExlDataMgr.GetText(2147)/*LV.等级*/ + Res.level;
			}
			//联盟设施特殊处理
			if( Res.type == (int)WorldResType.RESTYPE_ALLBUILDING )
			{
				landName = "(" + Res.allianceTag + ")" + ExlField_WorldBuilding.GetBuildingNameByType(Res.type);
			}
			//迷你奇迹特殊处理
			if( Res.type == (int)WorldResType.RESTYPE_LITTLEWONDER )
			{
				landName = ExlField_WorldBuilding.GetBuildingNameById( Res.wonderId );
			}
		}
		else if (myData.Data!=null )
		{
			// For land without a record, types from snow to desert-snow read land-name row 1;
			// other land reads the row for its water type. No land data also uses row 1.
			if (myData.Data.landType >= (int)WorldLandType.LAND_TYPE_SNOW && myData.Data.landType <= (int)WorldLandType.LAND_TYPE_DESERT_SNOW)
			{
				landName = ExlDataMgr.GetTranslation(ExlDataMgr.WorldLand.GetField((int)1, ExlField_WorldLand.LandName).ToString ());
			}
			else
			{
				landName = ExlDataMgr.GetTranslation(ExlDataMgr.WorldLand.GetField((int)myData.Data.waterType, ExlField_WorldLand.LandName).ToString ());
			}
		}
		else
		{
			landName = ExlDataMgr.GetTranslation(ExlDataMgr.WorldLand.GetField((int)1, ExlField_WorldLand.LandName).ToString ());
		}
		WorldUIMain.Instance.OnCollect(myData.xIndex, myData.yIndex , landName);
	}
	
	//点击分享
	public void OnShare()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnShare2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void OnShare2()
	{
		// Shares the tile in view coordinates. Type 0 is a named target, 4 an alliance building, 2
		// a resource or unnamed point sent by type number and level, and 3 bare land sent by land
		// row.
		SetFalse();
		WorldUnit pos = World.TransformUnitToViewUnit( myData.xIndex, myData.yIndex);
		int posX = pos.x;
		int posY = pos.y;
		int type = 0;
		int level = 1;
		string coordName = string.Empty;
		if( Res != null )
		{
			coordName = Res.roleName;
			if( Res.type == (int)WorldResType.RESTYPE_ALLBUILDING )//联盟设施特殊
			{
				coordName = ExlDataMgr.GetText(3965);
				type = 4;
			}
			else if( Res.type == (int)WorldResType.RESTYPE_LITTLEWONDER )//迷你奇迹特殊
			{
				coordName = ExlField_WorldBuilding.GetBuildingNameById( Res.wonderId );
			}
			else if (Res.allianceId != 0)
			{
				coordName = "(" + Res.allianceTag + ")" + coordName;
			}
			// Applies after the checks above, so a mini wonder whose name is empty also becomes
			// type 2.
			if (coordName == string.Empty||(Res.type>=7&&Res.type <=10))
			{
				coordName = Res.type.ToString();
				type = 2;
				level = Res.level;
			}
		}
		else
		{			
			if (myData.Data !=null )
			{
				type = 3;
				if (myData.Data.landType >= (int)WorldLandType.LAND_TYPE_SNOW && myData.Data.landType <= (int)WorldLandType.LAND_TYPE_DESERT_SNOW)
				{
					coordName = "1";
				}
				else
				{
					coordName = myData.Data.waterType.ToString();
				}
			}
			else
			{
				type = 3;
				coordName = "1";
			}
		}
		GameSendMsg.C2SShareLand(type, coordName, level , posX, posY);
	}
	
	//进入主城
	public void OnEnterCity()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnEnterCity2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void OnEnterCity2()
	{
		SetFalse();
		// Shows the world view if needed, then plays the cloud move.
		gameObject.SetActive(false);
		if (!WorldUIMain.Instance.isWorldUIView)
		{
			WorldUIMain.Instance.OnView();
		}
		WorldUIMain.Instance.MoveCloud();
	}
	
	//点击联盟
	public void ClickAllianceBtn()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "ClickAllianceBtn2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void ClickAllianceBtn2()
	{
		SetFalse();
		//有联盟的操作
		if (Game.AlliancesMgr.AllianceState && string.IsNullOrEmpty(Res.allianceName))
		{
			PBPlayerInfo bpi = new PBPlayerInfo();
			bpi.user_id = Res.userId;
			bpi.role_id = Res.roleId;
			bpi.role_name = Res.roleName;
			bpi.avatar = Res.avatar;
			bpi.power = Res.power;
			bpi.alliance_id = Res.allianceId;
			bpi.alliance_name = Res.allianceName;
			bpi.alliance_tag = Res.allianceTag;
			bpi.kills = Res.kills;
			GameSendMsg.C2SAllianceOperate((int)NetClientOpType.ALLIANCE_JOIN, Res.roleId, "0", string.Empty, bpi, bpi.role_name , null );
		}
		if (!Game.AlliancesMgr.AllianceState && !string.IsNullOrEmpty(Res.allianceName))
		{
			LittleLoading.Open( 10 );
			GameSendMsg.C2SAllianceJoin(Res.allianceId);
		}
	}
	
	//据点系统中设置按钮
	//点击联盟建筑
	public void ClickAllianceBuildingBtn()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "ClickAllianceBuildingBtn2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void ClickAllianceBuildingBtn2()
	{
		SetFalse();
		// Refused while the player has an alliance march out. Otherwise both cases confirm first;
		// moving an existing tower also shows the cost read with argument 18.
		if( Game.MyMarchListMgr.IfHaveAllianceMarch() )
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage( -19317 );//有行军
		}
		else
		{
			//是否置放
			if (Game.AlliancesMgr.AllianceInfo.towerPoint == null)
			{
				
				MessageCase mc = new MessageCase();
				mc.Show(ExlDataMgr.GetText(3962), WorldUIMain.Instance.CenterCityUI, RemoveAllianceBuilding);
			}
			else
			{
				//是否迁移
				int cost = ExlField_AllianceLimit.GetAllianceBuildingCost( 18 );
				MessageCase mc = new MessageCase();
				mc.Show(ExlDataMgr.GetText(3962), WorldUIMain.Instance.CenterCityUI, RemoveAllianceBuilding , null,null , null , string.Empty , cost);				
				
			}
		}
	}
	
	//迁移
	public void RemoveAllianceBuilding(object obj)
	{
		// Uses Landdata from ShowEmptyLand, converted to land coordinates. It chooses place or
		// move by whether a tower point exists when confirmed, then shows loading for 5.
		WorldUnit pos = World.TransformUnitToLand( Landdata.xIndex , Landdata.yIndex);
		PBPoint targetPoint = new PBPoint();
		targetPoint.x = pos.x;
		targetPoint.y = pos.y;
		if (Game.AlliancesMgr.AllianceInfo.towerPoint == null)
		{
			//置放
			GameSendMsg.C2SAllianceOperate((int)NetClientOpType.ALLIANCE_BUILD_TOWER, 0 , string.Empty , string.Empty , null , string.Empty , targetPoint);
		}
		else
		{
			//迁移
			GameSendMsg.C2SAllianceOperate((int)NetClientOpType.ALLIANCE_MOVE_TOWER, 0 , string.Empty , string.Empty , null , string.Empty , targetPoint);
		}
		LittleLoading.Open(5);
	}
	
	
	//进入联盟设施buffer
	public void JoinAllianceBuildingBufferBtn()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "JoinAllianceBuildingBufferBtn2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void JoinAllianceBuildingBufferBtn2()
	{
		// Only for the player's own alliance. It opens the tower panel on page 2; the repair and
		// storage buttons below open pages 1 and 3.
		SetFalse();
		if( Game.AlliancesMgr.AllianceState == true && 
			Res.allianceId == Game.AlliancesMgr.AllianceInfo.id  )
		{
			//查看buffer信息
			GameObject ob = WorldUIMain.Instance.OpenCommonUIPanel( "Prefabs/Alliance/AllianceTowerUI" , EWorldUIPanelType.EWUIPANELTYPE_WORLD );
			if( ob == null )
			{
				return;
			}
			AllianceTowerUI alliancetower = ob.GetComponent<AllianceTowerUI>();
			alliancetower.InitOpenPanel( 2 );
		}
	}
	
	//进入联盟设施修复
	public void JoinAllianceBuildingRepairBtn()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "JoinAllianceBuildingRepairBtn2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void JoinAllianceBuildingRepairBtn2()
	{
		// Same check and panel as the buffer button, but opens page 1.
		SetFalse();
		if( Game.AlliancesMgr.AllianceState == true && 
			Res.allianceId == Game.AlliancesMgr.AllianceInfo.id  )
		{
			GameObject ob = WorldUIMain.Instance.OpenCommonUIPanel( "Prefabs/Alliance/AllianceTowerUI" , EWorldUIPanelType.EWUIPANELTYPE_WORLD );
			if( ob == null )
			{
				return;
			}
			AllianceTowerUI alliancetower = ob.GetComponent<AllianceTowerUI>();
			alliancetower.InitOpenPanel( 1 );
		}
	}
	
	//进入联盟设施存储
	public void JoinAllianceBuildingStorageBtn()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "JoinAllianceBuildingStorageBtn2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void JoinAllianceBuildingStorageBtn2()
	{
		// Same check and panel as the buffer button, but opens page 3.
		SetFalse();
		if( Game.AlliancesMgr.AllianceState == true && 
			Res.allianceId == Game.AlliancesMgr.AllianceInfo.id  )
		{
			GameObject ob = WorldUIMain.Instance.OpenCommonUIPanel( "Prefabs/Alliance/AllianceTowerUI" , EWorldUIPanelType.EWUIPANELTYPE_WORLD);
			if( ob == null )
			{
				return;
			}
			AllianceTowerUI alliancetower = ob.GetComponent<AllianceTowerUI>();
			alliancetower.InitOpenPanel( 3 );
		}
	}
	
	//点击追踪
	public void OnTrack()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnTrack2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void OnTrack2()
	{
		SetFalse();
		// Tracks the record's point position, passing 0 for the role id.
		GameSendMsg.C2SAddTrackingPosRoleId((int)TrackType.TT_POSITION, Res.point.x, Res.point.y , 0);//追踪的是Res的位置
	}
	
	//召回
	public void OnRecall()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnRecall2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void OnRecall2()
	{
		// Government and relic marches cannot be recalled. For the rest, the march's current pixel
		// position is turned into land coordinates before the item window opens, and the recall is
		// sent once the player uses the item.
		SetFalse();
		//执政官无法调回，请打击敌人稳定地方局势
		//超远征无法调回
		MessageCase mc;
		if (myMarch.marchType == (int)MarchType.MARCH_TYPE_GOVERNMENT
			||myMarch.marchType == (int)MarchType.MARCH_TYPE_RELIC )
		{
			mc = new MessageCase();
			mc.ShowSingleBtn(ExlDataMgr.GetText(3933), WorldUIMain.Instance.CenterCityUI);
			return;
		}
		WorldMarchMgr WorldMarchInfo  = World.Instance.GetWorldMarchMgr( myMarch.marchId );
		if( WorldMarchInfo == null )
		{
			return;
		}
		Vector3 vec = WorldMarchInfo.MarchCurrPosition;
		WorldUnit landPos = World.TransformPixelToLand((int)vec.x, (int)vec.y);
		GameObject gameOB = WorldUIMain.Instance.OpenUIWindow("Prefabs/Items/ItemSingle",(int)EWorldUIPanelType.EWUIPANELTYPE_WORLD);
		if (gameOB == null)
		{
			return;
		}
		ItemSingle item = gameOB.GetComponent<ItemSingle>();	
		// The callback uses the captured land position but reads myMarch when it runs, so it uses
		// whatever march the panel holds at that moment.
		item.InitItemSingle((int)ItemType.ItemType_RETREATMARCH,delegate(object obj) { //召回
			GameSendMsg.C2SRecall( myMarch.marchId , landPos.x , landPos.y ,  myMarch.pixelX , myMarch.pixelY );
		}, null,"Use Item", 0, "Target");//"使用物品"	//"目标"	
		// Stores the march id in a static field of WorldMarchItemUI.
		WorldMarchItemUI.MarchID = myMarch.marchId;
	}
	
	//加速
	public void OnSpeedUp()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnSpeedUp2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void OnSpeedUp2()
	{
		SetFalse();
		
		//加速确认
		GameObject gameOB = WorldUIMain.Instance.OpenUIWindow("Prefabs/Items/ItemCommon",(int)EWorldUIPanelType.EWUIPANELTYPE_WORLD);
		if (gameOB == null)
		{
			return;
		}
		ItemCommon item = gameOB.GetComponent<ItemCommon>();	
		// Opens the speed-up item window for the shown march, with the world UI's speed-up handler
		// as callback.
		item.InitItemCommon((int)ItemType.ItemType_SPEEDUPMARCH, WorldUIMain.Instance.MarchSpeenUpProcess, myMarch.marchId);
	}
	
	
	//派出援军资源运送
	public void OnSuppotRes()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnSuppotRes2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void OnSuppotRes2()
	{
		SetFalse();
		// Needs the dock building unlocked and the target within the distance limit before the
		// resource-help window opens for the target player.
		if ( Game.CityMgr.IfUnlock( BuildingType.ArtiDock ))
		{
			//援助距离
			if( GetDistance() > int.Parse(ExlField_GameConfig.GetArg1(10)))
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-16017, false, int.Parse(ExlField_GameConfig.GetArg1(10)));
			}
			else
			{
				GameObject supporterHandle = WorldUIMain.Instance.OpenUIWindow( "Prefabs/DockArti/TrafficResouHelp" , (int)EWorldUIPanelType.EWUIPANELTYPE_WORLD );
				if( supporterHandle == null )
				{
					return;
				}
				TrafficResouHelp supportRes = supporterHandle.GetComponent<TrafficResouHelp>();
				supportRes.InitMarket(Res.userId, Res.roleId , false );
			}
		}
		else
		{
			MessageCase mc = new MessageCase();
			mc.ShowSingleBtn(ExlDataMgr.GetText(3934), WorldUIMain.Instance.CenterCityUI);
		}
	}
	
	//派出援军军队
	public void OnSuppotArmy()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnSuppotArmy2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void OnSuppotArmy2()
	{
		// Stores the target's unit coordinates in the static fields. It refuses if an ATTRACT
		// march to that point is already out and not retreating.
		SetFalse();
		if( GetDistance() > int.Parse(ExlField_GameConfig.GetArg1(10)))
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-16017, false, int.Parse(ExlField_GameConfig.GetArg1(10)));
		}
		else
		{
			WorldUnit vec = World.TransformLandToUnit(Res.point.x, Res.point.y);
			SupportArmyX = vec.x;
			SupportArmyY = vec.y;
			//判断该玩家是否有支援军队行军正在行军中
			if( Game.MyMarchListMgr.GetBattleMarchByMarchType( Res.point.x, Res.point.y , (int)MarchType.MARCH_TYPE_ATTRACT, true) != null && 
				Game.MyMarchListMgr.GetBattleMarchByMarchType( Res.point.x, Res.point.y , (int)MarchType.MARCH_TYPE_ATTRACT, true).state != (int)MarchState.MARCH_STATE_RETREAT)
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-120033);
			}
			else
			{
				// Clearing IsAllianceShipHelp and setting IsClickShipHelpBtn lets
				// S2CShipHelpSuccess open the army window once the requested reinforcement details
				// arrive.
				Singleton<Game>.Instance.IsAllianceShipHelp = false;
				Singleton<Game>.Instance.IsClickShipHelpBtn = true;
				LittleLoading.Open( 5 );
				GameSendMsg.AllianceReinforceDetail(Res.roleId);
			}
		}
	}
	
	//接收联盟协防成功协议
	private void S2CShipHelpSuccess(S2CDefendWarshipFormation defencer)
	{
		// Ignored while AllianceMemberMore.AllianceHelp is set. Otherwise it closes the loading
		// indicator and opens the army window for the record, if IsClickShipHelpBtn is set or
		// IsAllianceShipHelp is cleared. It does nothing when there is no record.
		if (AllianceMemberMore.AllianceHelp)
		{
			return;
		}
		LittleLoading.Close();
		if (Singleton<Game>.Instance.IsClickShipHelpBtn)
		{
			if (Res != null)
			{
				string Name2 = "(" + Res.allianceTag + ")" + Res.roleName;
				
				var openUiob = WorldUIMain.Instance.OpenUIWindow("Prefabs/WorldUI/WorldAllianceArmyUI" , (int)EWorldUIPanelType.EWUIPANELTYPE_WORLD);
				if (openUiob == null)
				{
					return;
				}
				WorldAllianceArmyUI WorldAllianceArmy =  openUiob.GetComponent<WorldAllianceArmyUI>();
				WorldAllianceArmy.InitWorldAllianceArmy(Res.roleId, Res.userId, Name2 ,defencer );

				GameDebug.Log("Res.roleId" +Res.roleId , "MyDebug=");
			}
		}
		else if (!Singleton<Game>.Instance.IsAllianceShipHelp)
		{
			if (Res != null)
			{
				string Name2 = "(" + Res.allianceTag + ")" + Res.roleName;
				
				var openUiob = WorldUIMain.Instance.OpenUIWindow("Prefabs/WorldUI/WorldAllianceArmyUI" , (int)EWorldUIPanelType.EWUIPANELTYPE_WORLD);
				if (openUiob == null)
				{
					return;
				}
				WorldAllianceArmyUI WorldAllianceArmy =  openUiob.GetComponent<WorldAllianceArmyUI>();
				WorldAllianceArmy.InitWorldAllianceArmy(Res.roleId , Res.userId, Name2 , defencer);
			}
		}
	}
	
	//点击提示
	public void OnWonderTipsInfo()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnWonderTipsInfo2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void OnWonderTipsInfo2()
	{
		SetFalse();
		// Opens the general info window with two localized texts.
		CommonMoreInfoUI.OpenCommonMoreInfoUI(ExlDataMgr.GetText(1576) , ExlDataMgr.GetText(1064));
	}
	
	//点击提示
	public void OnTipsInfo()
	{
		// Opens the tip for the record's type and level right away, with no close tween, so the
		// panel stays open.
		string sMessage = Exlfield_RssData.GetTips( Res.type , Res.level);
		CommonMoreInfoUI.OpenCommonMoreInfoUI(sMessage , ExlDataMgr.GetText(1064));
	}
	
	//点击行军详情
	public void OnWarShipDetail()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnWarShipDetail2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void OnWarShipDetail2()
	{
		// Opens a detail window for the player's own march, for the collector march when
		// OccupyType is 1, or else for a defense march at the tile.
		SetFalse();
		if( isMarchAnimation && OccupyType == 0 )
		{
			// Transport, relocate and rescue marches open the support-resources window.
			// Government, colonize, attract, improve and relic marches open the support-army
			// window. Any other type opens formation info with the march speed.
			if( myMarch.marchType == (int)MarchType.MARCH_TYPE_TRANSPORT )//资源
			{
				var openUiob = WorldUIMain.Instance.OpenUIWindow("Prefabs/WorldUI/WorldSupportRes" , (int)EWorldUIPanelType.EWUIPANELTYPE_WORLD);
				if (openUiob == null)
				{
					return;
				}
				WorldSupportRes WSre = openUiob.GetComponent<WorldSupportRes>();
				WSre.InitSupportRes(myMarch);
			}
			else if(myMarch.marchType == (int)MarchType.MARCH_TYPE_GOVERNMENT 
				|| myMarch.marchType == (int)MarchType.MARCH_TYPE_COLONIZE
				|| myMarch.marchType == (int)MarchType.MARCH_TYPE_ATTRACT
				|| myMarch.marchType == (int)MarchType.MARCH_TYPE_IMPROVE
				|| myMarch.marchType == (int)MarchType.MARCH_TYPE_RELIC)//战士队
			{
				var openUiob = WorldUIMain.Instance.OpenUIWindow("Prefabs/WorldUI/WorldSupportArmy" , (int)EWorldUIPanelType.EWUIPANELTYPE_WORLD);
				WorldSupportArmy WSArmy = openUiob.GetComponent<WorldSupportArmy>();
				WSArmy.InitSupportArmy( myMarch );
				
			}
			else if(myMarch.marchType == (int)MarchType.MARCH_TYPE_RELOCATE 
				|| myMarch.marchType == (int)MarchType.MARCH_TYPE_RESCUE)//援军驻扎
			{
				var openUiob = WorldUIMain.Instance.OpenUIWindow("Prefabs/WorldUI/WorldSupportRes" , (int)EWorldUIPanelType.EWUIPANELTYPE_WORLD);
				WorldSupportRes WSRS =  openUiob.GetComponent<WorldSupportRes>();
				WSRS.InitSupportRes( myMarch );
				
			}
			else
			{
				// Every formation whose id matches opens its own info window with its buttons
				// hidden.
				for(int i = 0 ; i < Game.DockMgr.WarShipFormation.Count ; i++)
				{
					S2CWarShipFormation sw = Game.DockMgr.WarShipFormation[i];
					if( sw.formationId == myMarch.formationId )
					{
						GameObject WarShipInfo = WorldUIMain.Instance.OpenWindows("Prefabs/Dock/DockFormationInfo" , false);
						DockFormationInfo DSSI = WarShipInfo.GetComponent<DockFormationInfo>();
						DSSI.InitFormationInfo( sw , sw.formationId, false , true);
						DSSI.SetBtnsFalse();
						if (myMarch != null)
						{
							DSSI.setSpeedNum(myMarch.speed);
						}
					}
				}
			}
		}
		else if( OccupyType == 1 && Resmarch != null)
		{
			for(int i =0 ; i <Game.DockMgr.WarShipFormation.Count;i++)
			{
				S2CWarShipFormation sw = Game.DockMgr.WarShipFormation[i];
				if( sw.formationId == Resmarch.formationId )
				{
					GameObject WarShipInfo = WorldUIMain.Instance.OpenWindows("Prefabs/Dock/DockFormationInfo" , false);
					DockFormationInfo DSSI = WarShipInfo.GetComponent<DockFormationInfo>();
					DSSI.InitFormationInfo( sw , sw.formationId, false , true);
					DSSI.SetBtnsFalse();
				}
			}
		}
		else
		{
			if( myData == null || myData.res == null )
			{
				return;
			}
			//找到是否有防御行军
			PBMarchInfo DefanceData = Game.MyMarchListMgr.GetBattleMarchByMarchType( myData.res.point.x , myData.res.point.y , (int)MarchType.MARCH_TYPE_DEFENSE, true );
			if( DefanceData != null )
			{
				for(int i =0 ; i <Game.DockMgr.WarShipFormation.Count;i++)
				{
					S2CWarShipFormation sw = Game.DockMgr.WarShipFormation[i];
					if( sw.formationId == DefanceData.formationId )
					{
						GameObject WarShipInfo = WorldUIMain.Instance.OpenWindows("Prefabs/Dock/DockFormationInfo" , false);
						DockFormationInfo DSSI = WarShipInfo.GetComponent<DockFormationInfo>();
						DSSI.InitFormationInfo( sw , sw.formationId, false , true);
						DSSI.SetBtnsFalse();
						if (myMarch != null)
						{
							DSSI.setSpeedNum(myMarch.speed);
						}
					}
				}
			}
		}
	}
	
	//打开奇迹研究所
	public void OnWonder()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnWonder2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void OnWonder2()
	{
		SetFalse();
		GameObject gameob = WorldUIMain.Instance.OpenCommonUIPanel( "Prefabs/WorldUI/WorldWonderUI" , EWorldUIPanelType.EWUIPANELTYPE_WORLD );
		if( gameob == null )
		{
			return;
		}
		WorldWonder ww = gameob.GetComponent<WorldWonder>();
		// Passes this panel object, and the alliance name kept by InitWonder, to the wonder panel.
		ww.InitRoleTitlePanel( gameObject );
		ww.AllianceName = AllianceNameOut;
	}
	
	//迷你奇迹-点击查看信息
	public void OnLittleWonderDetail()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnLittleWonderDetail2";
		CloseTS.eventReceiver = gameObject;
	}
	
	private void OnLittleWonderDetail2()
	{
		SetFalse();
		// The same localized text fills both the body and the title.
		string desc = ExlDataMgr.GetText(2000188);
		CommonMoreInfoUI.OpenCommonMoreInfoUI( desc , ExlDataMgr.GetText(2000188) );
	}
	
	//迷你奇迹-点击攻击
	public void OnLittleWonderAttack()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnLittleWonderAttack2";
		CloseTS.eventReceiver = gameObject;
	}
	
	private void OnLittleWonderAttack2()
	{
		SetFalse();
		
		// Needs an alliance, a base level above the value of config arg 53, and no wonder march
		// already out. Example: with arg "10", level 10 is refused and 11 passes. Both alliance
		// branches open the same attack flow.
		if( Game.AlliancesMgr.AllianceState )
		{
			//主城达到等级
			if( Game.CityMgr.BuildLevel( BuildingType.CVBase ) <= int.Parse(ExlField_GameConfig.GetArg1( 53 )) )
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage( -16108 );
			}
			else if( Game.MyMarchListMgr.IfHaveWonderMarch() )
			{
				//您已派出一支进攻或攻击迷你奇迹的部队，请先等待其返回再做操作。
				Singleton<MessageTotalMgr>.Instance.PushMessage( -16106 );
			}
			else
			{
				if( Res.allianceId == Game.AlliancesMgr.AllianceInfo.id )
				{
					//援军支援
					WorldUIMain.Instance.OnWorldAttack( Res , myData.xIndex , myData.yIndex );
				}
				else
				{
					//攻击
					WorldUIMain.Instance.OnWorldAttack( Res , myData.xIndex , myData.yIndex );
				}
			}
		}
		else
		{
			//需要联盟才能操作
			Singleton<MessageTotalMgr>.Instance.PushMessage( -15024 );
		}
	}
	
	//点击迷你奇迹
	public void OnLittleWonder()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnLittleWonder2";
		CloseTS.eventReceiver = gameObject;
	}
	
	private void OnLittleWonder2()
	{
		SetFalse();
		GameObject sendPanel = null;
		// Opens the reward panel for the mini wonder's record.
		sendPanel = WorldUIMain.Instance.OpenCommonUIPanel( "Prefabs/MinMiracle/MinMiracleReward" , EWorldUIPanelType.EWUIPANELTYPE_WORLD );
		sendPanel.GetComponent<MinMiracleReward>().InitMiracleRewardRss( Res );
	}
	
	//点击迷你奇迹战斗查看
	public void OnLittleWonderBattleProgress()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnLittleWonderBattleProgress2";
		CloseTS.eventReceiver = gameObject;
	}
	
	private void OnLittleWonderBattleProgress2()
	{
		SetFalse();
		//判断阶段，然后打开不同的界面
		if( Res.state == (int)MarchState.MARCH_STATE_TRIBE2 )
		{
			//打开战斗进度界面
			GameObject sendPanel = null;
			sendPanel = WorldUIMain.Instance.OpenCommonUIPanel( "Prefabs/Miracle/MiracleActioningUI" , EWorldUIPanelType.EWUIPANELTYPE_WORLD );//播放动画界面
			sendPanel.GetComponent<MiracleActioningUI>().InitMiracleRss( Res );
		}
		else
		{
			//打开历史战斗记录界面
			GameObject sendPanel = null;
			sendPanel = WorldUIMain.Instance.OpenUIWindow( "Prefabs/Miracle/MiracleHistoryUI" , (int)EWorldUIPanelType.EWUIPANELTYPE_WORLD );//历史记录
			sendPanel.GetComponent<MiracleHistoryUI>().InitVideoRss( Res );
		}
	}
	
	//点击世界奇迹集结
	public void OnWonderRally()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnWonderRally2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void OnWonderRally2()
	{
		SetFalse();
		//判断是否有正在集结中的行军（每个玩家只能有一个集结）
		if( Game.MyMarchListMgr.HaveRally() )
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-120030);//每个玩家只能有一个集结，不能再发起新的集结。
			return;
		}
		else if(Game.AlliancesMgr.AllianceState == false)
		{
			//先弹一个提示
			ErrorBox.InitErrorBox(ExlDataMgr.GetText(204));//"请先加入联盟"
			return;
		}
		else
		{
			//是自己联盟的援助
			if( Res.allianceId != 0 && Res.allianceId == Game.AlliancesMgr.AllianceInfo.id )
			{
				//请求支援详情协议 -- 然后打开界面
				GameSendMsg.AllianceWonderReinforceMax( Res.roleId , Res.userId );
			}
			else
			{
				if( !Game.CityMgr.IfUnlock( BuildingType.ArtiDock ) )
				{
					MessageCase mc = new MessageCase();
					mc.ShowSingleBtn(ExlDataMgr.GetText(1204), WorldUIMain.Instance.CenterCityUI);
				}
				else if( Game.BufferMgr.IsMyCityInProtect() )
				{
					//提示取消自己的城市保护UI
					MessageCase mc = new MessageCase();
					mc.Show(ExlDataMgr.GetText(1224), WorldUIMain.Instance.CenterCityUI, DoWonderRally);
				}
				else
				{
					DoWonderRally(null);
				}
			}
		}
	}
	
	//点击前往
	public void OnGoto()
	{
		CloseWorldRes();
		CloseTS.callWhenFinished = "OnGoto2";
		CloseTS.eventReceiver = gameObject;
	}
	
	public void OnGoto2()
	{
		SetFalse();
		// Turns the march target's land coordinates into view units and moves the camera there.
		Vector2 vec = GetViewVector(myMarch.target.x,myMarch.target.y);
		World.Instance.GotoPositionByUnit((int)vec.x,(int)vec.y,false,false);
	}
	
	//获取距离判断
	public int GetDistance()
	{
		// Returns 0 without tile data, so distance checks pass. With a record, both points are
		// converted from land to unit coordinates. Without one, the tile indices are used as they
		// are. Callers compare the result to config arg 10.
		if( myData == null)
		{
			return 0;
		}
		int Distance = 0;
		if( myData.res != null )
		{
			WorldUnit myPos = World.TransformLandToUnit( Singleton<Game>.Instance.ClientRoleInfo.point.x , Singleton<Game>.Instance.ClientRoleInfo.point.y);
			WorldUnit Pos = World.TransformLandToUnit( myData.res.point.x , myData.res.point.y );
			Distance = World.GetDistance(myPos.x, myPos.y, Pos.x, Pos.y);
		}
		else
		{
			WorldUnit myPos = World.TransformLandToUnit( Singleton<Game>.Instance.ClientRoleInfo.point.x , Singleton<Game>.Instance.ClientRoleInfo.point.y);
			Distance = World.GetDistance(myPos.x, myPos.y,myData.xIndex , myData.yIndex );
		}
		return Distance;
	}
	
	private Vector2 GetViewVector( float x , float y )
	{
		// Converts land coordinates to units, then units to view units, truncating any fraction on
		// input.
		WorldUnit Pos = World.TransformLandToUnit( ( int )x , ( int )y );
		WorldUnit pos = World.TransformUnitToViewUnit(Pos.x, Pos.y);
		return new Vector2(pos.x , pos.y);
	}

	
	private void DoWonderRally(object obj)
	{
		// Opens the rally window in the world panel for the shown record, with the second Init
		// argument true.
		GameObject gameob = WorldUIMain.Instance.OpenUIWindow("Prefabs/WorldUI/WorldRallyUI" , (int)EWorldUIPanelType.EWUIPANELTYPE_WORLD );
		if( gameob == null )
		{
			return;
		}
		WorldRallyUI WorldRally = gameob.GetComponent<WorldRallyUI>();
		WorldRally.Init(Res , true , false);
	}
}
