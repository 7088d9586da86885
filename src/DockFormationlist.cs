using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row in the dock's formation list. It shows a formation's number, state, carrier, health bar,
/// speed, load and ship count. While enabled it listens to Game events, so the row redraws when
/// formation, carrier, alert, prepare or support data changes. Clicking it opens the formation
/// detail window. Num is the formation id, taken from the formation itself or from the slot index
/// plus one.
/// </summary>
public class DockFormationlist : MonoBehaviour
{
	public GameObject FormationBtnObj;

	public GameObject AlertGameobject;

	public UISprite NO;

	public GameObject Suo;

	public GameObject CV;

	/// <summary>
	/// Null when the slot holds no formation; most display methods branch on this.
	/// </summary>
	private net_pb.S2CWarShipFormation Formation;

	private WorldArmSendFormationUI SendFormationUI;

	public UILabel StateLabel;

	public UILabel ACName;

	public UISprite ACClass;

	public UITexture ACIcon;

	public GameObject NoAC;

	public UISlider BoodSider;

	public UISprite BloodColor;

	public UILabel SpeedNum;

	public UILabel LoadNum;

	public UILabel FormationNum;

	/// <summary>
	/// When true, Start skips the slide-in tween and InitFormationList names the object
	/// AlertPormation instead of Formation plus Num.
	/// </summary>
	public bool isAlertFormationInAlertPanel;

	/// <summary>
	/// One-based formation id for this row; it also matches incoming events and builds sprite and
	/// object names.
	/// </summary>
	private int Num;

	/// <summary>
	/// Set by InitFormationList. When true, the row picks a formation to send: addTween plays no
	/// animation, and clicks only open the window for states 0 to 3.
	/// </summary>
	public bool SendArmy;

	private TweenPosition TP;

	/// <summary>
	/// Sum of ship counts and the computed capacity, both rebuilt in SetNumAndColor.
	/// </summary>
	private int count;

	private int All;

	private net_pb.S2CAirCraftCarrier ThisAC;

	/// <summary>
	/// Stored by SetAircraftCarrier so UpdateCV can repeat the lookup.
	/// </summary>
	private int ACProduceID;

	/// <summary>
	/// True while the carrier's health ratio is below 1. Update then re-reads the carrier about
	/// once a second, timed by CountDown.
	/// </summary>
	private bool isInAutoHealth;

	private float CountDown;

	/// <summary>
	/// Starts at -1 so the first SetState call always records a state.
	/// </summary>
	private int LastState;

	private string FormationNumTip;

	/// <summary>
	/// NGUI colour markup prefixes; each coloured segment is closed with "[-]".
	/// </summary>
	private string Green = "[9BFF7C]";

	private string Red = "[FF5353]";

	private string Blue = "[7BCFFF]";

	private string BloodYello = "MT-hangmuxuetiao";

	private string BloodGreen = "MT-hangmuxuetiao_lv";

	/// <summary>
	/// Tooltip texts filled in Awake. SetNumAndColor copies one into FormationNumTip, and
	/// ClickFormationNumTip shows it.
	/// </summary>
	private string NumTip1 = string.Empty;

	private string NumTip2 = string.Empty;

	private string NumTip3 = string.Empty;

	private string NumTip4 = string.Empty;

	private string NumTip5 = string.Empty;

	private Color AlertColor = new Color(1f, 1f, 1f, 1f);

	private Color NOAlertColor = new Color(1f, 1f, 1f, 1f);

	private void Awake()
	{
		this.SendArmy = false;
		this.LastState = -1;
		this.NumTip1 = ExlDataMgr.GetText(2134);
		this.NumTip2 = ExlDataMgr.GetText(2135);
		this.NumTip3 = ExlDataMgr.GetText(2136);
		this.NumTip4 = ExlDataMgr.GetText(2137);
		this.NumTip5 = ExlDataMgr.GetText(2138);
	}

	private void Start()
	{
		if (!this.isAlertFormationInAlertPanel)
		{
			this.addTween();
		}
		UIAnimationCtrl componentInChildren = base.gameObject.GetComponentInChildren<UIAnimationCtrl>();
		if (componentInChildren != null)
		{
			componentInChildren.SetDepth(100);
		}
	}

	/// <summary>
	/// The first call adds a TweenPosition with a delay of 0.4 s plus 0.1 s per Num, so Num 3 waits
	/// 0.7 s. Later calls move the row to x = -600 and keep only the 0.1 s per-row stagger. Both
	/// slide from the current position to x = 0 at the same y in 0.3 s.
	/// </summary>
	public void addTween()
	{
		if (!this.SendArmy)
		{
			if (this.TP == null)
			{
				this.TP = base.gameObject.AddComponent<TweenPosition>();
				this.TP.from = base.gameObject.transform.localPosition;
				this.TP.delay = 0.4f + (float)this.Num * 0.1f;
			}
			else
			{
				this.TP.transform.localPosition = new Vector3(-600f, base.gameObject.transform.localPosition.y, 0f);
				this.TP.delay = 0f + (float)this.Num * 0.1f;
			}
			this.TP.to = new Vector3(0f, base.gameObject.transform.localPosition.y, 0f);
			this.TP.duration = 0.3f;
			this.TP.from = base.gameObject.transform.localPosition;
			this.TP.to = new Vector3(0f, base.gameObject.transform.localPosition.y, 0f);
			this.TP.eventReceiver = base.gameObject;
			this.TP.ResetToBeginning();
			this.TP.PlayForward();
		}
		else
		{
			// Send mode has no animation; only the state is recorded.
			this.SetState();
		}
	}

	/// <summary>
	/// Records Formation.state into LastState only when it changed. For the alert formation, states
	/// 1 and 2 are both stored as 2. With no formation, 0 is stored.
	/// </summary>
	private void SetState()
	{
		if (this.Formation != null && this.Formation.state != this.LastState)
		{
			if (this.Formation.formationId == Game.DockMgr.AlertFormationID)
			{
				if (this.Formation.state == 1 || this.Formation.state == 2)
				{
					this.LastState = 2;
					return;
				}
			}
			this.LastState = this.Formation.state;
		}
		else if (this.Formation == null && this.LastState != 0)
		{
			this.LastState = 0;
		}
	}

	/// <summary>
	/// Subscribes to the Game events, then rebuilds the row from the DockMgr formation whose id
	/// equals Num. It passes unLock true and the current SendArmy. If no formation matches, the
	/// previous display stays.
	/// </summary>
	private void OnEnable()
	{
		Singleton<Game>.Instance.OneFormation += new Game.OnS2COneFormation(this.UpdateOneFormation);
		Singleton<Game>.Instance.OneFormationState += new Game.OnS2COneFormationState(this.FormationChangState);
		Singleton<Game>.Instance.GetSupportArmy += new Game.OnS2CGetSupportArmy(this.GetsupportArmy);
		Singleton<Game>.Instance.GetReinforcesArmy += new Game.OnS2CGetAllReinforcesArmy(this.GetsupportArmy);
		Singleton<Game>.Instance.S2CCVInfoUpdateEvent += new Game.OnS2CCVInfoUpdate(this.UpdateCV);
		Singleton<Game>.Instance.GetAlertFormation += new Game.OnS2CGetAlertFormation(this.UpdateFprmation);
		Singleton<Game>.Instance.GetPrepareFormation += new Game.OnS2CGetPrepareFormation(this.PrepareFormation);
		Singleton<Game>.Instance.IsFristPeaceTime += new Game.OnS2CIsFristPeaceTime(this.FristPeaceTime);
		foreach (net_pb.S2CWarShipFormation current in Game.DockMgr.WarShipFormation)
		{
			if (current.formationId == this.Num)
			{
				this.InitFormationList(current, this.Num - 1, true, this.SendArmy);
				break;
			}
		}
	}

	/// <summary>
	/// Each removal mirrors a subscription in OnEnable; a missing one would keep the Game singleton
	/// calling this row while it is disabled.
	/// </summary>
	private void OnDisable()
	{
		Singleton<Game>.Instance.OneFormation -= new Game.OnS2COneFormation(this.UpdateOneFormation);
		Singleton<Game>.Instance.OneFormationState -= new Game.OnS2COneFormationState(this.FormationChangState);
		Singleton<Game>.Instance.GetSupportArmy -= new Game.OnS2CGetSupportArmy(this.GetsupportArmy);
		Singleton<Game>.Instance.GetReinforcesArmy -= new Game.OnS2CGetAllReinforcesArmy(this.GetsupportArmy);
		Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= new Game.OnS2CCVInfoUpdate(this.UpdateCV);
		Singleton<Game>.Instance.GetAlertFormation -= new Game.OnS2CGetAlertFormation(this.UpdateFprmation);
		Singleton<Game>.Instance.GetPrepareFormation -= new Game.OnS2CGetPrepareFormation(this.PrepareFormation);
		Singleton<Game>.Instance.IsFristPeaceTime -= new Game.OnS2CIsFristPeaceTime(this.FristPeaceTime);
	}

	/// <summary>
	/// While health is below full, re-reads ThisAC from Game.CVMgr.CVInfoList by produceId about
	/// once per real-time second and redraws the bar. SetBloodSlider clears isInAutoHealth once
	/// health is full, which stops the polling.
	/// </summary>
	private void Update()
	{
		if (this.isInAutoHealth)
		{
			if (this.CountDown > 0f)
			{
				this.CountDown -= RealTime.deltaTime;
			}
			else
			{
				this.CountDown = 1f;
				if (this.ThisAC != null)
				{
					foreach (net_pb.S2CAirCraftCarrier current in Game.CVMgr.CVInfoList)
					{
						if (current.produceId == this.ThisAC.produceId)
						{
							this.ThisAC = current;
							this.SetBloodSlider();
							break;
						}
					}
				}
			}
		}
	}

	private void SetBloodSlider()
	{
		if (this.ThisAC == null)
		{
			return;
		}
		// Current HP over the real max HP for the carrier's level. For example, 450 of 600 gives
		// 0.75, so the polling stays on.
		this.BoodSider.value = (float)this.ThisAC.currentHp / (float)ExlField_CVData.GetHpRealValue(this.ThisAC.infoId, this.ThisAC.level);
		if (this.BoodSider.value < 1f)
		{
			this.isInAutoHealth = true;
		}
		else
		{
			this.isInAutoHealth = false;
		}
	}

	/// <summary>
	/// Handles both the support and the reinforcement events. With no formation it hides the count
	/// panel; otherwise it rebuilds the count text.
	/// </summary>
	private void GetsupportArmy()
	{
		if (this.Formation == null)
		{
			this.FormationNum.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			this.SetNumAndColor(this.Formation.state);
		}
	}

	private void UpdateFprmation()
	{
		this.AlertFormationID();
	}

	/// <summary>
	/// The alert marker shows only on the row whose Num equals DockMgr.AlertFormationID, and only
	/// outside DockUI.IsFristPeaceTime. The number sprite is set again either way.
	/// </summary>
	private void AlertFormationID()
	{
		if (this.Formation != null)
		{
			this.SetNumAndColor(this.Formation.state);
		}
		if (this.Num != Game.DockMgr.AlertFormationID || DockUI.IsFristPeaceTime)
		{
			this.AlertGameobject.SetActive(false);
			this.NO.spriteName = "VIP-" + this.Num;
			this.NO.color = this.AlertColor;
		}
		else
		{
			this.AlertGameobject.SetActive(true);
			this.NO.spriteName = "VIP-" + this.Num;
			this.NO.color = this.NOAlertColor;
		}
	}

	/// <summary>
	/// The alert formation's row is fully rebuilt. Other rows refresh only the state label,
	/// LastState and the count text.
	/// </summary>
	private void PrepareFormation()
	{
		if (this.Formation == null)
		{
			return;
		}
		if (this.Num == Game.DockMgr.AlertFormationID)
		{
			this.InitFormationList(this.Formation, this.Num - 1, true, this.SendArmy);
		}
		else
		{
			Game.DockMgr.GetState(this.Formation.state, this.Num, this.StateLabel);
			this.SetState();
			this.SetNumAndColor(this.Formation.state);
		}
	}

	private void UpdateCV(net_pb.S2CAirCraftCarrier info)
	{
		// SetAircraftCarrier matches on Formation.airCraft, so the pushed carrier is ignored and
		// the argument only refreshes ACProduceID.
		this.SetAircraftCarrier(this.ACProduceID);
	}

	private void UpdateOneFormation(net_pb.S2CWarShipFormation info)
	{
		// The loading indicator closes for any pushed formation, but only the matching row
		// rebuilds.
		LittleLoading.Close();
		if (info.formationId == this.Num)
		{
			this.InitFormationList(info, this.Num - 1, true, this.SendArmy);
		}
	}

	private void FristPeaceTime(int index)
	{
		// Sets the static DockUI.IsFristPeaceTime, which every row reads. It becomes true when
		// index is positive and the dock level is below the integer parsed from
		// ExlField_GameConfig.GetArg2(79). For example, index 1 with dock level 5 against 10 gives
		// true.
		if (index > 0 && Game.CityMgr.BuildLevel(BuildingType.Dock) < int.Parse(ExlField_GameConfig.GetArg2(79).ToString()))
		{
			DockUI.IsFristPeaceTime = true;
		}
		else
		{
			DockUI.IsFristPeaceTime = false;
		}
		this.AlertFormationID();
		if (this.Formation != null)
		{
			Game.DockMgr.GetState(this.Formation.state, this.Num, this.StateLabel);
		}
	}

	/// <summary>
	/// info.key is a formation id and info.value its new state.
	/// </summary>
	private void FormationChangState(net_pb.PBIntKeyValue info)
	{
		LittleLoading.Close();
		if (info.key == this.Num)
		{
			Game.DockMgr.GetState(info.value, this.Num, this.StateLabel);
			// State 3 uses the BloodYello bar sprite and any other state uses BloodGreen, the same
			// rule as InitFormationList.
			if (info.value == 3)
			{
				this.BloodColor.spriteName = this.BloodYello;
			}
			else
			{
				this.BloodColor.spriteName = this.BloodGreen;
			}
			this.SetState();
			this.SetNumAndColor(info.value);
		}
	}

	/// <summary>
	/// Stores the send window used by OnClickFormation and OpenFormationInfo. Without it, send-mode
	/// clicks skip SetFormationID.
	/// </summary>
	public void InitSentFormation(WorldArmSendFormationUI SendFormationUI)
	{
		this.SendFormationUI = SendFormationUI;
	}

	/// <summary>
	/// Binds a formation, or an empty slot when Formation is null, to the row. With a formation,
	/// Num comes from formationId; with null, Num is index + 1, so slot index 2 shows 3.
	/// AlertFormationID runs last, so the count text is rebuilt after the carrier is bound. With
	/// unLock false, the lock is shown through SetUnLock.
	/// </summary>
	public void InitFormationList(net_pb.S2CWarShipFormation Formation, int index = 0, bool unLock = false, bool sendArmy = false)
	{
		this.StateLabel.gameObject.SetActive(true);
		this.SendArmy = sendArmy;
		this.Formation = Formation;
		if (Formation != null)
		{
			// Suo is hidden before ShowAndHide runs, because ShowAndHide reads Suo.activeSelf to
			// decide on the state label.
			this.Suo.SetActive(false);
			this.ShowAndHide(true);
			this.Num = Formation.formationId;
			Game.DockMgr.GetState(Formation.state, this.Num, this.StateLabel);
			if (Formation.state == 3)
			{
				this.BloodColor.spriteName = this.BloodYello;
			}
			else
			{
				this.BloodColor.spriteName = this.BloodGreen;
			}
			this.SetNumAndColor(Formation.state);
			this.SetState();
			this.SetAircraftCarrier(Formation.airCraft);
		}
		else
		{
			this.ShowAndHide(false);
			this.Num = index + 1;
			// An empty slot shows the label for state 0.
			Game.DockMgr.GetState(0, this.Num, this.StateLabel);
			this.BloodColor.spriteName = this.BloodGreen;
			this.SetState();
			this.ACIcon.gameObject.SetActive(false);
			this.NoAC.SetActive(true);
			this.ACClass.spriteName = string.Empty;
		}
		if (this.FormationBtnObj != null)
		{
			// Objects are renamed from Num, e.g. FormationListBtn3 and Formation3.
			this.FormationBtnObj.name = "FormationListBtn" + this.Num;
		}
		this.NO.spriteName = "VIP-" + this.Num;
		this.NO.color = this.AlertColor;
		if (this.isAlertFormationInAlertPanel)
		{
			base.gameObject.name = "AlertPormation";
		}
		else
		{
			base.gameObject.name = "Formation" + this.Num;
		}
		if (!unLock)
		{
			this.SetUnLock();
		}
		else
		{
			this.StateLabel.gameObject.SetActive(true);
			this.Suo.SetActive(false);
		}
		this.AlertFormationID();
	}

	/// <summary>
	/// Toggles the carrier widgets together, with NoAC as the inverse. The state label follows
	/// ifshow only while Suo is active; otherwise it stays visible.
	/// </summary>
	private void ShowAndHide(bool ifshow)
	{
		if (this.Suo.activeSelf)
		{
			this.StateLabel.gameObject.SetActive(ifshow);
		}
		else
		{
			this.StateLabel.gameObject.SetActive(true);
		}
		this.ACName.gameObject.SetActive(ifshow);
		this.ACIcon.gameObject.SetActive(ifshow);
		this.NoAC.SetActive(!ifshow);
		this.BoodSider.gameObject.SetActive(ifshow);
		this.SpeedNum.transform.parent.gameObject.SetActive(ifshow);
		this.LoadNum.transform.parent.gameObject.SetActive(ifshow);
		this.FormationNum.transform.parent.gameObject.SetActive(ifshow);
	}

	/// <summary>
	/// Scans DockUP rows in order for the first row whose Boosts column equals 55 and whose paired
	/// Num column equals this row's Num. That row's Level goes into the lock text, and 0 is shown
	/// if none matches. Within a row, only the first Boosts column equal to 55 is compared against
	/// Num.
	/// </summary>
	private void SetUnLock()
	{
		this.Suo.SetActive(true);
		this.StateLabel.gameObject.SetActive(false);
		ExlRow exlRow = null;
		int value = 0;
		for (int i = 0; i < ExlDataMgr.DockUP.GetRowCount(); i++)
		{
			exlRow = ExlDataMgr.DockUP.GetRowByIndex(i);
			if (exlRow != null)
			{
				if ((int)exlRow.GetRowField(ExlField_DockUP.Boosts_1) == 55)
				{
					if ((int)exlRow.GetRowField(ExlField_DockUP.Num_1) == this.Num)
					{
						value = (int)exlRow.GetRowField(ExlField_DockUP.Level);
						break;
					}
				}
				else if ((int)exlRow.GetRowField(ExlField_DockUP.Boosts_2) == 55)
				{
					if ((int)exlRow.GetRowField(ExlField_DockUP.Num_2) == this.Num)
					{
						value = (int)exlRow.GetRowField(ExlField_DockUP.Level);
						break;
					}
				}
				else if ((int)exlRow.GetRowField(ExlField_DockUP.Boosts_3) == 55 && (int)exlRow.GetRowField(ExlField_DockUP.Num_3) == this.Num)
				{
					value = (int)exlRow.GetRowField(ExlField_DockUP.Level);
					break;
				}
			}
		}
		this.Suo.GetComponentInChildren<UILabel>().text = string.Format(ExlDataMgr.GetText(2152), value);
		this.NoAC.SetActive(false);
	}

	/// <summary>
	/// Looks for a carrier whose produceId equals Formation.airCraft and whose CVData row exists.
	/// On a match it fills name, quality sprite and colour, texture, health, speed and load, then
	/// returns. Otherwise it falls through and hides the carrier widgets, showing NoAC only while
	/// the lock is hidden.
	/// </summary>
	private void SetAircraftCarrier(int airCraftID)
	{
		this.ACProduceID = airCraftID;
		this.CV.SetActive(true);
		using (List<net_pb.S2CAirCraftCarrier>.Enumerator enumerator = Game.CVMgr.CVInfoList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				net_pb.S2CAirCraftCarrier current = enumerator.Current;
				if (this.Formation != null && this.Formation.airCraft == current.produceId)
				{
					this.ThisAC = current;
					ExlRow rowById = ExlDataMgr.CVData.GetRowById(current.infoId);
					if (rowById != null)
					{
						this.NoAC.SetActive(false);
						this.ACName.text = ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_CVData.CVName).ToString()) + " " + ExlDataMgr.GetText(2147) + current.level;
						this.ACClass.spriteName = Game.DockMgr.GetqualityIcon((int)rowById.GetRowField(ExlField_CVData.CVQuality));
						this.ACName.color = Game.DockMgr.GetQualityColor((int)rowById.GetRowField(ExlField_CVData.CVQuality));
						string text = rowById.GetRowField(ExlField_CVData.BodyRes).ToString();
						int countryID = (int)rowById.GetRowField(ExlField_CVData.CVCountry);
						this.ACIcon.gameObject.SetActive(true);
						this.ACIcon.mainTexture = GameAssetCache.LoadTexture(text, false, true, true);
						this.BoodSider.value = (float)current.currentHp / (float)ExlField_CVData.GetHpRealValue(current.infoId, current.level);
						if (this.BoodSider.value < 1f)
						{
							this.isInAutoHealth = true;
						}
						else
						{
							this.isInAutoHealth = false;
						}
						this.SpeedNum.transform.parent.gameObject.SetActive(true);
						this.LoadNum.transform.parent.gameObject.SetActive(true);
						// Speed is base speed for the level plus the flat bonuses under 114 and
						// 104 (from carrier data, carrier skills and role boosts). This is
						// multiplied by 10000 plus the percent bonuses under 214 and 204, then
						// divided by 10000. For example, 220 flat with 1500 percent gives 220 *
						// 11500 / 10000 = 253.
						this.SpeedNum.text = GameCoinUtil.ToQianFenHaoString((long)((float)((ExlField_CVData.GetSpeedRealValue(current.infoId, current.level) + ExlField_CVData.GetAddBuffer(current.infoId, 114) + Game.CVMgr.GetCVSkillAdd(current.produceId, 114) + ExlField_CVData.GetAddBuffer(current.infoId, 104) + Game.CVMgr.GetCVSkillAdd(current.produceId, 104) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(114) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(104)) * (10000 + ExlField_CVData.GetAddBuffer(current.infoId, 214) + Game.CVMgr.GetCVSkillAdd(current.produceId, 214) + ExlField_CVData.GetAddBuffer(current.infoId, 204) + Game.CVMgr.GetCVSkillAdd(current.produceId, 204) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(214) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(204)) / 10000))) + " " + ExlDataMgr.GetText(4901);
						// Load uses the same pattern with 115/105 and 215/205. It also adds
						// GetShipLoad before the multiplier and is computed in double, then
						// truncated to long.
						this.LoadNum.text = GameCoinUtil.ToQianFenHaoString((long)((double)((ExlField_CVData.GetLoadRealValue(current.infoId, current.level) + ExlField_CVData.GetAddBuffer(current.infoId, 115) + Game.CVMgr.GetCVSkillAdd(current.produceId, 115) + ExlField_CVData.GetAddBuffer(current.infoId, 105) + Game.CVMgr.GetCVSkillAdd(current.produceId, 105) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(115) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(105) + this.GetShipLoad())) * ((double)((long)(10000 + ExlField_CVData.GetAddBuffer(current.infoId, 215) + Game.CVMgr.GetCVSkillAdd(current.produceId, 215) + ExlField_CVData.GetAddBuffer(current.infoId, 205) + Game.CVMgr.GetCVSkillAdd(current.produceId, 205)) + (long)Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(215) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(205)) / 10000d))) + " " + ExlDataMgr.GetText(4900);
						if (this.Formation != null)
						{
							this.SetNumAndColor(this.Formation.state);
						}
						// Returning skips the hide-everything path below.
						return;
					}
				}
			}
		}
		this.BoodSider.gameObject.SetActive(false);
		this.ACIcon.gameObject.SetActive(false);
		if (this.Suo.activeSelf)
		{
			this.NoAC.SetActive(false);
		}
		else
		{
			this.NoAC.SetActive(true);
		}
		this.ACClass.spriteName = string.Empty;
		this.SpeedNum.transform.parent.gameObject.SetActive(false);
		this.LoadNum.transform.parent.gameObject.SetActive(false);
		this.SpeedNum.text = "0 " + ExlDataMgr.GetText(4901);
		this.LoadNum.text = "0 " + ExlDataMgr.GetText(4900);
		this.ACName.text = string.Empty;
		this.FormationNum.transform.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Sums ship count times per-ship load; for example, 10 ships of load 50 plus 4 of load 100
	/// give 900. Returns 0 without a formation.
	/// </summary>
	private int GetShipLoad()
	{
		int num = 0;
		if (this.Formation != null)
		{
			foreach (net_pb.S2CGridWarShip current in this.Formation.ship)
			{
				num += current.num * ExlField_Ship.GetShipLoad(current.warShipId);
			}
		}
		return num;
	}

	/// <summary>
	/// Builds the "ships/capacity" text. It hides the panel unless there is a formation with a
	/// positive airCraft and a bound ThisAC. Extra segments depend on whether this is the alert
	/// formation, on the state and on first peace time. The last segment appended also chooses the
	/// tooltip.
	/// </summary>
	private void SetNumAndColor(int state)
	{
		if (this.Formation == null || this.Formation.airCraft <= 0 || this.ThisAC == null)
		{
			this.FormationNum.transform.parent.gameObject.SetActive(false);
			return;
		}
		this.FormationNum.transform.parent.gameObject.SetActive(true);
		this.count = 0;
		if (this.Formation != null && this.Formation.ship != null)
		{
			foreach (net_pb.S2CGridWarShip current in this.Formation.ship)
			{
				this.count += current.num;
			}
		}
		// Capacity is command for the level plus flat bonus 119, multiplied by 10000 plus percent
		// bonus 54, divided by 10000, then multiplied by 6. For example, command 100 with percent
		// 2000 gives 100 * 12000 / 10000 * 6 = 720. Integer division truncates before the final *
		// 6.
		this.All = (ExlField_CVData.GetCommandRealValue(this.ThisAC.infoId, this.ThisAC.level) + ExlField_CVData.GetAddBuffer(this.ThisAC.infoId, 119) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(119)) * (10000 + ExlField_CVData.GetAddBuffer(this.ThisAC.infoId, 54) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(54)) / 10000 * 6;
		int rallyCapacity = Game.DockMgr.GetRallyCapacity(this.ThisAC);
		string text = string.Empty;
		string text2 = string.Empty;
		// A count below capacity is wrapped in Red, so 500 of 720 shows "[FF5353]500[-]/720". A
		// full count is plain.
		if (this.count < this.All)
		{
			text = this.Red + this.count + "[-]";
			text2 = this.All.ToString();
		}
		else
		{
			text = this.count.ToString();
			text2 = this.All.ToString();
		}
		this.FormationNumTip = this.NumTip1;
		if (this.Num == Game.DockMgr.AlertFormationID)
		{
			// Outside states 4 and 5 and outside first peace time, the alert row appends green
			// prepared ships and boost 46 times 6.
			if (state != 4 && state != 5)
			{
				if (!DockUI.IsFristPeaceTime)
				{
					text = string.Concat(new object[]
					{
						text,
						this.Green,
						"+",
						Game.DockMgr.GetAllPrepare(0),
						"[-]"
					});
					text2 = string.Concat(new object[]
					{
						text2,
						this.Green,
						"+",
						Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(46) * 6,
						"[-]"
					});
					this.FormationNumTip = this.NumTip2;
				}
			}
			else if (Game.DockMgr.AllSupportArmy(this.Num) > 0 && state == 5)
			{
				text = string.Concat(new object[]
				{
					text,
					this.Blue,
					"+",
					Game.DockMgr.AllSupportArmy(this.Num),
					"[-]"
				});
				text2 += this.Blue;
				text2 = string.Concat(new object[]
				{
					text2,
					"+",
					rallyCapacity,
					"[-]"
				});
				this.FormationNumTip = this.NumTip5;
			}
			// Reinforcements can stack after the green segment. NumTip3 is chosen when the green
			// segment also applies, NumTip4 otherwise.
			if (Game.DockMgr.GetAllReinforcesArmy(0) > 0 && state != 5)
			{
				text = string.Concat(new object[]
				{
					text,
					this.Blue,
					"+",
					Game.DockMgr.GetAllReinforcesArmy(0),
					"[-]"
				});
				text2 = string.Concat(new object[]
				{
					text2,
					this.Blue,
					"+",
					Game.DockMgr.GetReinforceALlNum(this.ThisAC),
					"[-]"
				});
				if (state != 4 && state != 5 && !DockUI.IsFristPeaceTime)
				{
					this.FormationNumTip = this.NumTip3;
				}
				else
				{
					this.FormationNumTip = this.NumTip4;
				}
			}
		}
		else if (Game.DockMgr.AllSupportArmy(this.Num) > 0 && state == 5)
		{
			text = string.Concat(new object[]
			{
				text,
				this.Blue,
				"+",
				Game.DockMgr.AllSupportArmy(this.Num),
				"[-]"
			});
			text2 = string.Concat(new object[]
			{
				text2,
				this.Blue,
				"+",
				rallyCapacity,
				"[-]"
			});
			this.FormationNumTip = this.NumTip5;
		}
		this.FormationNum.text = text + "/" + text2;
	}

	public void ClickFormationNumTip()
	{
		// Shows the tooltip chosen by the last SetNumAndColor call, offset 5 units left.
		DesTipMgr.OnenTip(ExlDataMgr.GetText(2151), this.FormationNumTip, base.gameObject, new Vector3(-5f, 0f, 0f), true, false);
	}

	public void RelaseFormationNumTip()
	{
		DesTipMgr.CloseTip();
	}

	public void OpenDetail()
	{
		this.OnClickFormation();
	}

	/// <summary>
	/// In send mode, states 0 to 3 report Num to the send window and open the detail window; any
	/// other state pushes message -120015. Outside send mode, any formation opens the window. An
	/// empty locked slot pushes -127008, and an empty unlocked slot does nothing.
	/// </summary>
	private void OnClickFormation()
	{
		if (this.Formation != null)
		{
			if (this.SendArmy)
			{
				if (this.Formation.state == 0 || this.Formation.state == 1 || this.Formation.state == 2 || this.Formation.state == 3)
				{
					if (this.SendFormationUI != null)
					{
						this.SendFormationUI.SetFormationID(this.Num);
					}
					this.OpenFormationInfo(this.Formation, true);
				}
				else
				{
					Singleton<MessageTotalMgr>.Instance.PushMessage(-120015, false, new object[0]);
				}
			}
			else
			{
				this.OpenFormationInfo(this.Formation, false);
			}
		}
		else if (this.Suo.activeSelf)
		{
			MessageCase messageCase = new MessageCase();
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127008, false, new object[0]);
		}
	}

	/// <summary>
	/// Both branches open the same prefab. Only send mode hands the send window to SendParent
	/// before InitFormationInfo.
	/// </summary>
	private void OpenFormationInfo(net_pb.S2CWarShipFormation info, bool SendArmy = false)
	{
		if (SendArmy)
		{
			GameObject gameObject = WorldUIMain.Instance.OpenWindows("Prefabs/Dock/DockFormationInfo", false);
			DockFormationInfo component = gameObject.GetComponent<DockFormationInfo>();
			component.SendParent(this.SendFormationUI);
			component.InitFormationInfo(info, this.Num, SendArmy, false);
		}
		else
		{
			GameObject gameObject2 = WorldUIMain.Instance.OpenWindows("Prefabs/Dock/DockFormationInfo", false);
			DockFormationInfo component2 = gameObject2.GetComponent<DockFormationInfo>();
			component2.InitFormationInfo(info, this.Num, SendArmy, false);
		}
	}
}
