/*
 * Drives a detail panel for a watched world target, fed either by a server watch message
 * (S2CWatchInfo) or by pirate animation data. Callers first hand over the data through one of the
 * SetDataStrctLevelDiffInfo overloads. They then call levelDiffInfoInit, which caches the title,
 * tint, player name and position strings. Last, one Show method activates its widget group, hides
 * the other five groups and writes the cached strings. Each Show method may also bind a slider and
 * label that Update refreshes every frame as a countdown. Button handlers add tracking time, close
 * all panels, or jump the world view to the target's position.
 */
using net_pb;
using UnityEngine;

public class LevelDiffInfo : MonoBehaviour
{
	/// <summary>
	/// First widget group, shown by ShowFiveInfo: a root object plus title and aim labels, with no
	/// player, position or timer widgets.
	/// </summary>
	public GameObject fiveInfo;

	public UILabel fiveTitleInfo;

	public UILabel fiveAimInfo;

	public UILabel fiveAimName;

	public UILabel fiveAimNameInfo;

	/// <summary>
	/// Root of the eleven group. Its slider and time label become the live timer only when the
	/// radar level is above 5.
	/// </summary>
	public GameObject elevenInfo;

	public UILabel elevenTitleInfo;

	public UILabel elevenAimInfo;

	public UILabel elevenAimName;

	public UILabel elevenAimNameInfo;

	public UILabel elevenAllianceName;

	public UILabel elevenAllianceNameInfo;

	public UILabel elevenPlayerTitle;

	public UILabel elevenPlayerName;

	public UILabel elevenBasePos;

	public UILabel elevenBasePosInfo;

	public UISlider elevenTimeSlider;

	public UILabel elevenTimeInfo;

	/// <summary>
	/// Fifteen-attack group. ShowFifteenAttackInfo hides the Cv name, Cv HP slider and alliance
	/// widgets here, although it still writes the alliance text.
	/// </summary>
	public GameObject fifteenAttackInfo;

	public UILabel fifteenAttackTitleInfo;

	public UILabel fifteenAttackAimInfo;

	public UILabel fifteenAttackAimName;

	public UILabel fifteenAttackAimNameInfo;

	public UILabel fifteenAttackAllianceName;

	public UILabel fifteenAttackAllianceNameInfo;

	public UILabel fifteenAttackPlayerTitle;

	public UILabel fifteenAttackPlayerName;

	public UILabel fifteenAttackBasePos;

	public UILabel fifteenAttackBasePosInfo;

	public UISlider fifteenAttackTimeSlider;

	public UILabel fifteenAttackTimeInfo;

	public UILabel fifteenAttackCvNameInfo;

	public UISlider fifteenAttackCvHpSlider;

	/// <summary>
	/// Troop group, laid out like the eleven group. ShowElevenTroopSuppInfo keeps its alliance
	/// widgets hidden.
	/// </summary>
	public GameObject elevenTroopInfo;

	public UILabel elevenTroopTitleInfo;

	public UILabel elevenTroopAimInfo;

	public UILabel elevenTroopAimName;

	public UILabel elevenTroopAimNameInfo;

	public UILabel elevenTroopAllianceName;

	public UILabel elevenTroopAllianceNameInfo;

	public UILabel elevenTroopPlayerTitle;

	public UILabel elevenTroopPlayerName;

	public UILabel elevenTroopBasePos;

	public UILabel elevenTroopBasePosInfo;

	public UISlider elevenTroopTimeSlider;

	public UILabel elevenTroopTimeInfo;

	/// <summary>
	/// Resource group. It adds three amount labels that ShowelevenResourceSupppInfo fills from the
	/// march's rss key/value list.
	/// </summary>
	public GameObject elevenResourceSupppInfo;

	public UILabel elevenResourceSupppTitleInfo;

	public UILabel elevenResourceSupppAimInfo;

	public UILabel elevenResourceSupppAimName;

	public UILabel elevenResourceSupppAimNameInfo;

	public UILabel elevenResourceSupppAllianceName;

	public UILabel elevenResourceSupppAllianceNameInfo;

	public UILabel elevenResourceSupppPlayerTitle;

	public UILabel elevenResourceSupppPlayerName;

	public UILabel elevenResourceSupppBasePos;

	public UILabel elevenResourceSupppBasePosInfo;

	public UILabel elevenResourceSupppOilNameInfo;

	public UILabel elevenResourceSupppElecNameInfo;

	public UILabel elevenResourceSupppUranNameInfo;

	public UISlider elevenResourceSupppTimeSlider;

	public UILabel elevenResourceSupppTimeInfo;

	/// <summary>
	/// Tracking-time group. Unlike the other timed groups, ShowAddTraceTime binds its timer
	/// whatever the radar level.
	/// </summary>
	public GameObject addTraceTimeInfo;

	public UILabel addTraceTimeTitleInfo;

	public UILabel addTraceTimeAimInfo;

	public UILabel addTraceTimeAimName;

	public UILabel addTraceTimeAimNameInfo;

	public UILabel addTraceTimePlayerTitle;

	public UILabel addTraceTimePlayerName;

	public UILabel addTraceTimeBasePos;

	public UILabel addTraceTimeBasePosInfo;

	public UISlider addTraceTimeTimeSlider;

	public UILabel addTraceTimeTimeInfo;

	/// <summary>
	/// World unit converted from the land coordinates of the pirate origin, the track point or the
	/// march point. GoToPos navigates to it.
	/// </summary>
	private WorldUnit _unit;

	private string _titleInfo;

	private string _aimInfo;

	/// <summary>
	/// Player name cached by levelDiffInfoInit and written into the player label of whichever group
	/// is shown.
	/// </summary>
	private string _playeName;

	private string _aimNameInfo;

	/// <summary>
	/// Display coordinates of the target, already wrapped in underline markup, ready for a label.
	/// </summary>
	private string _basePosInfo;

	/// <summary>
	/// Set only for type 1 when the radar level is above 15. Otherwise it keeps its previous value,
	/// which starts as null.
	/// </summary>
	private string _AllianceNameInfo;

	private string _cvNameInfo;

	/// <summary>
	/// When set, the pirate data takes priority over _Normwatch, both in levelDiffInfoInit and in
	/// the timer update.
	/// </summary>
	private PirateAnimationData _Piratewatch;

	private S2CWatchInfo _Normwatch;

	/// <summary>
	/// Type passed to levelDiffInfoInit. It selects the title and tint, and type 5 reads the track
	/// record instead of the march hint.
	/// </summary>
	private int _cityType;

	/// <summary>
	/// Radar level passed to levelDiffInfoInit. The timer is bound only above 5, and the type-1
	/// alliance name is taken only above 15.
	/// </summary>
	private int _RaderLevel;

	/// <summary>
	/// View-space coordinates derived from _unit. They are used only to build _basePosInfo.
	/// </summary>
	private WorldUnit viewUnit;

	/// <summary>
	/// Slider bound as the live timer by the most recent Show call, with timeLable as its paired
	/// label. Update does nothing while it is null, and no Close method clears it, so a bound
	/// slider keeps being driven after its group is hidden.
	/// </summary>
	private UISlider go;

	private UILabel timeLable;

	/// <summary>
	/// Starts as opaque white and is replaced by a red or green tint when levelDiffInfoInit sees
	/// types 1 to 5.
	/// </summary>
	private Color fontColor = new Color(1f, 1f, 1f, 1f);

	/// <summary>
	/// Stores the server watch message. Every non-pirate path in levelDiffInfoInit, the Show
	/// methods and the timer dereferences it, so it must be set before those run.
	/// </summary>
	public void SetDataStrctLevelDiffInfo(S2CWatchInfo watch)
	{
		_Normwatch = watch;
	}

	/// <summary>
	/// Stores pirate data. Once it is non-null, the init and timer paths use it instead of the
	/// watch message.
	/// </summary>
	public void SetDataStrctLevelDiffInfo(PirateAnimationData watch)
	{
		_Piratewatch = watch;
	}

	/// <summary>
	/// Caches every string and colour the Show methods need, so it must run before any of them.
	/// Position and name come from the pirate origin when pirate data is set, from the track record
	/// for type 5, and from the march hint otherwise. The type then picks the title text and tint.
	/// </summary>
	public void levelDiffInfoInit(int type, int level, string aimInfo)
	{
		_aimInfo = aimInfo;
		_cityType = type;
		_RaderLevel = level;
		if (_Piratewatch != null)
		{
			// Land coordinates are converted to a world unit, then to view coordinates, so the
			// label shows the same coordinate space as the world view.
			_unit = World.TransformLandToUnit(_Piratewatch.PVEInfo.origin.x, _Piratewatch.PVEInfo.origin.y);
			viewUnit = World.TransformUnitToViewUnit(_unit.x, _unit.y);
			_basePosInfo = "[u]X:" + viewUnit.x + " Y:" + viewUnit.y + "[/u]";
			// The pirate name ID is level plus num times 21. For example, level 3 and num 2 give 3
			// + 42 = 45.
			_playeName = ExlField_PirateData.GetPirateNameByID(_Piratewatch.PVEInfo.level + _Piratewatch.PVEInfo.num * 21);
		}
		else if (type == 5)
		{
			// An empty alliance tag means the name is shown without a bracketed tag prefix.
			if (_Normwatch.track.allianceTag.Length == 0)
			{
				_playeName = _Normwatch.track.name;
			}
			else
			{
				_playeName = "(" + _Normwatch.track.allianceTag + ")" + _Normwatch.track.name;
			}
			_unit = World.TransformLandToUnit(_Normwatch.track.point.x, _Normwatch.track.point.y);
			viewUnit = World.TransformUnitToViewUnit(_unit.x, _unit.y);
			_basePosInfo = "[u]X:" + viewUnit.x + " Y:" + viewUnit.y + "[/u]";
			_playeName = _Normwatch.track.name;
		}
		else
		{
			// The bare track name is used only when the troop has no alliance name and the radar
			// level is above 5. Otherwise the owner name is prefixed with the bracketed alliance
			// name.
			if (_Normwatch.hint.troop.alliance_name == null && _RaderLevel > 5)
			{
				_playeName = _Normwatch.track.name;
			}
			else
			{
				_playeName = "(" + _Normwatch.hint.troop.alliance_name + ")" + _Normwatch.hint.march.owner;
			}
			// The march point gives the position for every type other than 5 when no pirate data
			// is set.
			_unit = World.TransformLandToUnit(_Normwatch.hint.march.point.x, _Normwatch.hint.march.point.y);
			viewUnit = World.TransformUnitToViewUnit(_unit.x, _unit.y);
			_basePosInfo = "[u]X:" + viewUnit.x + " Y:" + viewUnit.y + "[/u]";
			_playeName = _Normwatch.hint.march.owner;
		}
		// Types 1, 3 and 5 get a red tint (R 255, G and B 83); types 2 and 4 get a green tint (R
		// 155, G 255, B 124). Any other type leaves the title and colour from earlier state.
		switch (type)
		{
		case 1:
			fontColor = new Color(1f, 83f / 255f, 83f / 255f, 1f);
			_titleInfo = ExlDataMgr.GetText(1000);
			// Only type 1 fills the alliance name, and only above radar level 15.
			// ShowFifteenAttackInfo then writes it to its alliance label.
			if (_RaderLevel > 15)
			{
				_AllianceNameInfo = _Normwatch.hint.troop.alliance_name;
			}
			break;
		case 2:
			fontColor = new Color(155f / 255f, 1f, 124f / 255f, 1f);
			_titleInfo = ExlDataMgr.GetText(1004);
			break;
		case 3:
			fontColor = new Color(1f, 83f / 255f, 83f / 255f, 1f);
			_titleInfo = ExlDataMgr.GetText(1002);
			break;
		case 4:
			fontColor = new Color(155f / 255f, 1f, 124f / 255f, 1f);
			_titleInfo = ExlDataMgr.GetText(1006);
			break;
		case 5:
			fontColor = new Color(1f, 83f / 255f, 83f / 255f, 1f);
			_titleInfo = ExlDataMgr.GetText(1008);
			break;
		}
	}

	/// <summary>
	/// Makes the five group visible and hides every other group before writing text. The title
	/// string goes to both the title label and the aim-name label, and the tint is applied to the
	/// aim labels. This group never binds a timer.
	/// </summary>
	public void ShowFiveInfo()
	{
		if (!fiveInfo.gameObject.activeSelf)
		{
			fiveInfo.gameObject.SetActive(true);
		}
		if (!fiveTitleInfo.gameObject.activeSelf)
		{
			fiveTitleInfo.gameObject.SetActive(true);
		}
		if (!fiveAimInfo.gameObject.activeSelf)
		{
			fiveAimInfo.gameObject.SetActive(true);
		}
		if (!fiveAimName.gameObject.activeSelf)
		{
			fiveAimName.gameObject.SetActive(true);
		}
		if (!fiveAimNameInfo.gameObject.activeSelf)
		{
			fiveAimNameInfo.gameObject.SetActive(true);
		}
		CloseelevenInfo();
		ColseFifteenAttackInfo();
		ColoseElevenTroopSuppInfo();
		ColseelevenResourceSupppInfo();
		CloseAddTraceTime();
		fiveTitleInfo.text = _titleInfo;
		fiveAimInfo.text = _aimInfo;
		fiveAimInfo.color = fontColor;
		fiveAimNameInfo.text = _titleInfo;
		fiveAimNameInfo.color = fontColor;
	}

	/// <summary>
	/// Like every Close method here, it calls SetActive only on widgets that are currently active,
	/// so hiding a group that is already hidden does nothing.
	/// </summary>
	private void CloseFiveInfo()
	{
		if (fiveInfo.gameObject.activeSelf)
		{
			fiveInfo.gameObject.SetActive(value: false);
		}
		if (fiveTitleInfo.gameObject.activeSelf)
		{
			fiveTitleInfo.gameObject.SetActive(value: false);
		}
		if (fiveAimInfo.gameObject.activeSelf)
		{
			fiveAimInfo.gameObject.SetActive(value: false);
		}
		if (fiveAimName.gameObject.activeSelf)
		{
			fiveAimName.gameObject.SetActive(value: false);
		}
		if (fiveAimNameInfo.gameObject.activeSelf)
		{
			fiveAimNameInfo.gameObject.SetActive(value: false);
		}
	}

	private void SetBgTitleColor()
	{
	}

	/// <summary>
	/// Activates the eleven widgets and hides the other groups, then writes the title, aim, player
	/// name and position strings.
	/// </summary>
	public void ShowelevenInfo()
	{
		if (!elevenInfo.gameObject.activeSelf)
		{
			elevenInfo.gameObject.SetActive(true);
		}
		if (!elevenTitleInfo.gameObject.activeSelf)
		{
			elevenTitleInfo.gameObject.SetActive(true);
		}
		if (!elevenAimInfo.gameObject.activeSelf)
		{
			elevenAimInfo.gameObject.SetActive(true);
		}
		if (!elevenAimName.gameObject.activeSelf)
		{
			elevenAimName.gameObject.SetActive(true);
		}
		if (!elevenAimNameInfo.gameObject.activeSelf)
		{
			elevenAimNameInfo.gameObject.SetActive(true);
		}
		if (!elevenPlayerTitle.gameObject.activeSelf)
		{
			elevenPlayerTitle.gameObject.SetActive(true);
		}
		if (!elevenPlayerName.gameObject.activeSelf)
		{
			elevenPlayerName.gameObject.SetActive(true);
		}
		if (!elevenBasePos.gameObject.activeSelf)
		{
			elevenBasePos.gameObject.SetActive(true);
		}
		if (!elevenBasePosInfo.gameObject.activeSelf)
		{
			elevenBasePosInfo.gameObject.SetActive(true);
		}
		if (!elevenTimeSlider.gameObject.activeSelf)
		{
			elevenTimeSlider.gameObject.SetActive(true);
		}
		CloseFiveInfo();
		ColseFifteenAttackInfo();
		ColoseElevenTroopSuppInfo();
		ColseelevenResourceSupppInfo();
		CloseAddTraceTime();
		// ColseFifteenAttackInfo, called just above, deactivates these two shared widgets, so they
		// are switched back on after the close calls.
		elevenAimName.gameObject.SetActive(true);
		elevenAimNameInfo.gameObject.SetActive(true);
		elevenTitleInfo.text = _titleInfo;
		elevenTitleInfo.text = _titleInfo;
		fiveTitleInfo.color = fontColor;
		elevenAimInfo.text = _aimInfo;
		elevenAimInfo.color = fontColor;
		elevenAimNameInfo.text = _titleInfo;
		elevenAimNameInfo.color = fontColor;
		elevenPlayerName.text = _playeName;
		elevenPlayerName.color = fontColor;
		elevenBasePosInfo.text = _basePosInfo;
		// At radar level 5 or below, go and timeLable keep whatever an earlier Show call bound, or
		// stay null, so no countdown runs for this group.
		if (_RaderLevel > 5)
		{
			go = elevenTimeSlider;
			timeLable = elevenTimeInfo;
		}
	}

	private void CloseelevenInfo()
	{
		if (elevenInfo.gameObject.activeSelf)
		{
			elevenInfo.gameObject.SetActive(value: false);
		}
		if (elevenTitleInfo.gameObject.activeSelf)
		{
			elevenTitleInfo.gameObject.SetActive(value: false);
		}
		if (elevenAimInfo.gameObject.activeSelf)
		{
			elevenAimInfo.gameObject.SetActive(value: false);
		}
		if (elevenAimName.gameObject.activeSelf)
		{
			elevenAimName.gameObject.SetActive(value: false);
		}
		if (elevenAimNameInfo.gameObject.activeSelf)
		{
			elevenAimNameInfo.gameObject.SetActive(value: false);
		}
		if (elevenPlayerTitle.gameObject.activeSelf)
		{
			elevenPlayerTitle.gameObject.SetActive(value: false);
		}
		if (elevenPlayerName.gameObject.activeSelf)
		{
			elevenPlayerName.gameObject.SetActive(value: false);
		}
		if (elevenBasePos.gameObject.activeSelf)
		{
			elevenBasePos.gameObject.SetActive(value: false);
		}
		if (elevenBasePosInfo.gameObject.activeSelf)
		{
			elevenBasePosInfo.gameObject.SetActive(value: false);
		}
		if (elevenTimeSlider.gameObject.activeSelf)
		{
			elevenTimeSlider.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Activates the fifteen-attack widgets, including the shared elevenAimName and
	/// elevenAimNameInfo, and hides its Cv and alliance widgets. It then closes the other groups
	/// and writes text. Position text is tinted here as well.
	/// </summary>
	public void ShowFifteenAttackInfo()
	{
		if (!fifteenAttackInfo.gameObject.activeSelf)
		{
			fifteenAttackInfo.gameObject.SetActive(true);
		}
		if (!fifteenAttackTitleInfo.gameObject.activeSelf)
		{
			fifteenAttackTitleInfo.gameObject.SetActive(true);
		}
		if (!fifteenAttackAimInfo.gameObject.activeSelf)
		{
			fifteenAttackAimInfo.gameObject.SetActive(true);
		}
		if (!elevenAimName.gameObject.activeSelf)
		{
			elevenAimName.gameObject.SetActive(true);
		}
		if (!elevenAimNameInfo.gameObject.activeSelf)
		{
			elevenAimNameInfo.gameObject.SetActive(true);
		}
		if (!fifteenAttackAimName.gameObject.activeSelf)
		{
			fifteenAttackAimName.gameObject.SetActive(true);
		}
		if (!fifteenAttackAimNameInfo.gameObject.activeSelf)
		{
			fifteenAttackAimNameInfo.gameObject.SetActive(true);
		}
		if (!fifteenAttackPlayerTitle.gameObject.activeSelf)
		{
			fifteenAttackPlayerTitle.gameObject.SetActive(true);
		}
		if (!fifteenAttackPlayerName.gameObject.activeSelf)
		{
			fifteenAttackPlayerName.gameObject.SetActive(true);
		}
		if (!fifteenAttackBasePos.gameObject.activeSelf)
		{
			fifteenAttackBasePos.gameObject.SetActive(true);
		}
		if (!fifteenAttackBasePosInfo.gameObject.activeSelf)
		{
			fifteenAttackBasePosInfo.gameObject.SetActive(true);
		}
		if (!fifteenAttackTimeSlider.gameObject.activeSelf)
		{
			fifteenAttackTimeSlider.gameObject.SetActive(true);
		}
		if (fifteenAttackCvNameInfo.gameObject.activeSelf)
		{
			fifteenAttackCvNameInfo.gameObject.SetActive(value: false);
		}
		if (fifteenAttackCvHpSlider.gameObject.activeSelf)
		{
			fifteenAttackCvHpSlider.gameObject.SetActive(value: false);
		}
		if (fifteenAttackAllianceName.gameObject.activeSelf)
		{
			fifteenAttackAllianceName.gameObject.SetActive(value: false);
		}
		if (fifteenAttackAllianceNameInfo.gameObject.activeSelf)
		{
			fifteenAttackAllianceNameInfo.gameObject.SetActive(value: false);
		}
		if (fifteenAttackCvHpSlider.gameObject.activeSelf)
		{
			fifteenAttackCvHpSlider.gameObject.SetActive(value: false);
		}
		CloseFiveInfo();
		CloseelevenInfo();
		ColoseElevenTroopSuppInfo();
		ColseelevenResourceSupppInfo();
		CloseAddTraceTime();
		fifteenAttackTitleInfo.text = _titleInfo;
		fifteenAttackTitleInfo.text = _titleInfo;
		fifteenAttackAimInfo.text = _aimInfo;
		fifteenAttackAimInfo.color = fontColor;
		fifteenAttackAimNameInfo.text = _titleInfo;
		fifteenAttackAimNameInfo.color = fontColor;
		fifteenAttackPlayerName.text = _playeName;
		fifteenAttackPlayerName.color = fontColor;
		fifteenAttackBasePosInfo.text = _basePosInfo;
		fifteenAttackBasePosInfo.color = fontColor;
		fifteenAttackAllianceNameInfo.text = _AllianceNameInfo;
		if (_RaderLevel > 5)
		{
			go = fifteenAttackTimeSlider;
			timeLable = fifteenAttackTimeInfo;
		}
	}

	/// <summary>
	/// Besides its own widgets, this also hides the shared elevenAimName and elevenAimNameInfo.
	/// That is why ShowelevenInfo switches them on again after calling it.
	/// </summary>
	private void ColseFifteenAttackInfo()
	{
		if (fifteenAttackInfo.gameObject.activeSelf)
		{
			fifteenAttackInfo.gameObject.SetActive(value: false);
		}
		if (fifteenAttackTitleInfo.gameObject.activeSelf)
		{
			fifteenAttackTitleInfo.gameObject.SetActive(value: false);
		}
		if (fifteenAttackAimInfo.gameObject.activeSelf)
		{
			fifteenAttackAimInfo.gameObject.SetActive(value: false);
		}
		if (elevenAimName.gameObject.activeSelf)
		{
			elevenAimName.gameObject.SetActive(value: false);
		}
		if (elevenAimNameInfo.gameObject.activeSelf)
		{
			elevenAimNameInfo.gameObject.SetActive(value: false);
		}
		if (fifteenAttackAimName.gameObject.activeSelf)
		{
			fifteenAttackAimName.gameObject.SetActive(value: false);
		}
		if (fifteenAttackAimNameInfo.gameObject.activeSelf)
		{
			fifteenAttackAimNameInfo.gameObject.SetActive(value: false);
		}
		if (fifteenAttackPlayerTitle.gameObject.activeSelf)
		{
			fifteenAttackPlayerTitle.gameObject.SetActive(value: false);
		}
		if (fifteenAttackPlayerName.gameObject.activeSelf)
		{
			fifteenAttackPlayerName.gameObject.SetActive(value: false);
		}
		if (fifteenAttackBasePos.gameObject.activeSelf)
		{
			fifteenAttackBasePos.gameObject.SetActive(value: false);
		}
		if (fifteenAttackBasePosInfo.gameObject.activeSelf)
		{
			fifteenAttackBasePosInfo.gameObject.SetActive(value: false);
		}
		if (fifteenAttackTimeSlider.gameObject.activeSelf)
		{
			fifteenAttackTimeSlider.gameObject.SetActive(value: false);
		}
		if (fifteenAttackCvNameInfo.gameObject.activeSelf)
		{
			fifteenAttackCvNameInfo.gameObject.SetActive(value: false);
		}
		if (fifteenAttackCvHpSlider.gameObject.activeSelf)
		{
			fifteenAttackCvHpSlider.gameObject.SetActive(value: false);
		}
		if (fifteenAttackAllianceName.gameObject.activeSelf)
		{
			fifteenAttackAllianceName.gameObject.SetActive(value: false);
		}
		if (fifteenAttackAllianceNameInfo.gameObject.activeSelf)
		{
			fifteenAttackAllianceNameInfo.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Activates the troop widgets and keeps the alliance pair hidden. It then closes the other
	/// groups and writes text, tinting the aim, name and position labels.
	/// </summary>
	public void ShowElevenTroopSuppInfo()
	{
		if (!elevenTroopInfo.gameObject.activeSelf)
		{
			elevenTroopInfo.gameObject.SetActive(true);
		}
		if (!elevenTroopTitleInfo.gameObject.activeSelf)
		{
			elevenTroopTitleInfo.gameObject.SetActive(true);
		}
		if (!elevenTroopAimName.gameObject.activeSelf)
		{
			elevenTroopAimName.gameObject.SetActive(true);
		}
		if (!elevenTroopAimName.gameObject.activeSelf)
		{
			elevenTroopAimName.gameObject.SetActive(true);
		}
		if (!elevenAimNameInfo.gameObject.activeSelf)
		{
			elevenAimNameInfo.gameObject.SetActive(true);
		}
		if (!elevenTroopAimNameInfo.gameObject.activeSelf)
		{
			elevenTroopAimNameInfo.gameObject.SetActive(true);
		}
		if (!elevenTroopPlayerTitle.gameObject.activeSelf)
		{
			elevenTroopPlayerTitle.gameObject.SetActive(true);
		}
		if (!elevenTroopPlayerName.gameObject.activeSelf)
		{
			elevenTroopPlayerName.gameObject.SetActive(true);
		}
		if (!elevenTroopBasePos.gameObject.activeSelf)
		{
			elevenTroopBasePos.gameObject.SetActive(true);
		}
		if (!elevenTroopBasePosInfo.gameObject.activeSelf)
		{
			elevenTroopBasePosInfo.gameObject.SetActive(true);
		}
		if (!elevenTroopTimeSlider.gameObject.activeSelf)
		{
			elevenTroopTimeSlider.gameObject.SetActive(true);
		}
		if (elevenTroopAllianceName.gameObject.activeSelf)
		{
			elevenTroopAllianceName.gameObject.SetActive(value: false);
		}
		if (elevenTroopAllianceNameInfo.gameObject.activeSelf)
		{
			elevenTroopAllianceNameInfo.gameObject.SetActive(value: false);
		}
		CloseFiveInfo();
		CloseelevenInfo();
		ColseFifteenAttackInfo();
		ColseelevenResourceSupppInfo();
		CloseAddTraceTime();
		elevenTroopTitleInfo.text = _titleInfo;
		elevenTroopAimInfo.text = _aimInfo;
		elevenTroopAimInfo.color = fontColor;
		elevenTroopAimNameInfo.text = _titleInfo;
		elevenTroopAimNameInfo.color = fontColor;
		elevenTroopPlayerName.text = _playeName;
		elevenTroopPlayerName.color = fontColor;
		elevenTroopBasePosInfo.text = _basePosInfo;
		elevenTroopBasePosInfo.color = fontColor;
		if (_RaderLevel > 5)
		{
			go = elevenTroopTimeSlider;
			timeLable = elevenTroopTimeInfo;
		}
	}

	/// <summary>
	/// Hides the troop group. It is public, unlike the other Close methods, so it can also be
	/// called from outside.
	/// </summary>
	public void ColoseElevenTroopSuppInfo()
	{
		if (elevenTroopInfo.gameObject.activeSelf)
		{
			elevenTroopInfo.gameObject.SetActive(value: false);
		}
		if (elevenTroopTitleInfo.gameObject.activeSelf)
		{
			elevenTroopTitleInfo.gameObject.SetActive(value: false);
		}
		if (elevenTroopAimName.gameObject.activeSelf)
		{
			elevenTroopAimName.gameObject.SetActive(value: false);
		}
		if (elevenTroopAimName.gameObject.activeSelf)
		{
			elevenTroopAimName.gameObject.SetActive(value: false);
		}
		if (elevenAimNameInfo.gameObject.activeSelf)
		{
			elevenAimNameInfo.gameObject.SetActive(value: false);
		}
		if (elevenTroopAimNameInfo.gameObject.activeSelf)
		{
			elevenTroopAimNameInfo.gameObject.SetActive(value: false);
		}
		if (elevenTroopPlayerTitle.gameObject.activeSelf)
		{
			elevenTroopPlayerTitle.gameObject.SetActive(value: false);
		}
		if (elevenTroopPlayerName.gameObject.activeSelf)
		{
			elevenTroopPlayerName.gameObject.SetActive(value: false);
		}
		if (elevenTroopBasePos.gameObject.activeSelf)
		{
			elevenTroopBasePos.gameObject.SetActive(value: false);
		}
		if (elevenTroopBasePosInfo.gameObject.activeSelf)
		{
			elevenTroopBasePosInfo.gameObject.SetActive(value: false);
		}
		if (elevenTroopTimeSlider.gameObject.activeSelf)
		{
			elevenTroopTimeSlider.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Shows the resource group the same way as the troop group, then fills the three resource
	/// labels from the march's rss list.
	/// </summary>
	public void ShowelevenResourceSupppInfo()
	{
		if (!elevenResourceSupppInfo.gameObject.activeSelf)
		{
			elevenResourceSupppInfo.gameObject.SetActive(true);
		}
		if (!elevenResourceSupppTitleInfo.gameObject.activeSelf)
		{
			elevenResourceSupppTitleInfo.gameObject.SetActive(true);
		}
		if (!elevenResourceSupppAimInfo.gameObject.activeSelf)
		{
			elevenResourceSupppAimInfo.gameObject.SetActive(true);
		}
		if (!elevenResourceSupppAimName.gameObject.activeSelf)
		{
			elevenResourceSupppAimName.gameObject.SetActive(true);
		}
		if (!elevenResourceSupppAimNameInfo.gameObject.activeSelf)
		{
			elevenResourceSupppAimNameInfo.gameObject.SetActive(true);
		}
		if (!elevenResourceSupppPlayerTitle.gameObject.activeSelf)
		{
			elevenResourceSupppPlayerTitle.gameObject.SetActive(true);
		}
		if (!elevenResourceSupppPlayerName.gameObject.activeSelf)
		{
			elevenResourceSupppPlayerName.gameObject.SetActive(true);
		}
		if (!elevenResourceSupppBasePos.gameObject.activeSelf)
		{
			elevenResourceSupppBasePos.gameObject.SetActive(true);
		}
		if (!elevenResourceSupppBasePosInfo.gameObject.activeSelf)
		{
			elevenResourceSupppBasePosInfo.gameObject.SetActive(true);
		}
		if (!elevenResourceSupppTimeSlider.gameObject.activeSelf)
		{
			elevenResourceSupppTimeSlider.gameObject.SetActive(true);
		}
		if (elevenResourceSupppAllianceName.gameObject.activeSelf)
		{
			elevenResourceSupppAllianceName.gameObject.SetActive(value: false);
		}
		if (elevenResourceSupppAllianceNameInfo.gameObject.activeSelf)
		{
			elevenResourceSupppAllianceNameInfo.gameObject.SetActive(value: false);
		}
		CloseFiveInfo();
		CloseelevenInfo();
		ColseFifteenAttackInfo();
		ColoseElevenTroopSuppInfo();
		CloseAddTraceTime();
		elevenResourceSupppTitleInfo.text = _titleInfo;
		elevenResourceSupppTitleInfo.text = _titleInfo;
		elevenResourceSupppTitleInfo.color = fontColor;
		elevenResourceSupppAimInfo.text = _aimInfo;
		elevenResourceSupppAimInfo.color = fontColor;
		elevenResourceSupppAimNameInfo.text = _titleInfo;
		elevenResourceSupppAimNameInfo.color = fontColor;
		elevenResourceSupppPlayerName.text = _playeName;
		elevenResourceSupppPlayerName.color = fontColor;
		elevenResourceSupppBasePosInfo.text = _basePosInfo;
		elevenResourceSupppBasePosInfo.color = fontColor;
		// Each resource label defaults to "0", so any key missing from rss still shows zero.
		int num = 0;
		elevenResourceSupppOilNameInfo.text = 0.ToString();
		elevenResourceSupppElecNameInfo.text = 0.ToString();
		elevenResourceSupppUranNameInfo.text = 0.ToString();
		if (_Normwatch.hint.march.rss.Count > 0)
		{
			// Keys 4, 3 and 2 map to the Oil, Elec and Uran labels, and other keys are ignored. If
			// a key repeats, the last entry wins. Values get a "+" prefix and are formatted by
			// GameCoinUtil.ToQianFenHaoString.
			for (num = 0; num < _Normwatch.hint.march.rss.Count; num++)
			{
				if (_Normwatch.hint.march.rss[num].key == 4)
				{
					elevenResourceSupppOilNameInfo.text = "+" + GameCoinUtil.ToQianFenHaoString(_Normwatch.hint.march.rss[num].value);
				}
				else if (_Normwatch.hint.march.rss[num].key == 3)
				{
					elevenResourceSupppElecNameInfo.text = "+" + GameCoinUtil.ToQianFenHaoString(_Normwatch.hint.march.rss[num].value);
				}
				else if (_Normwatch.hint.march.rss[num].key == 2)
				{
					elevenResourceSupppUranNameInfo.text = "+" + GameCoinUtil.ToQianFenHaoString(_Normwatch.hint.march.rss[num].value);
				}
			}
		}
		if (_RaderLevel > 5)
		{
			go = elevenResourceSupppTimeSlider;
			timeLable = elevenResourceSupppTimeInfo;
		}
	}

	/// <summary>
	/// Hides the resource group. It leaves the alliance and amount labels as they are.
	/// </summary>
	private void ColseelevenResourceSupppInfo()
	{
		if (elevenResourceSupppInfo.gameObject.activeSelf)
		{
			elevenResourceSupppInfo.gameObject.SetActive(value: false);
		}
		if (elevenResourceSupppTitleInfo.gameObject.activeSelf)
		{
			elevenResourceSupppTitleInfo.gameObject.SetActive(value: false);
		}
		if (elevenResourceSupppAimInfo.gameObject.activeSelf)
		{
			elevenResourceSupppAimInfo.gameObject.SetActive(value: false);
		}
		if (elevenResourceSupppAimName.gameObject.activeSelf)
		{
			elevenResourceSupppAimName.gameObject.SetActive(value: false);
		}
		if (elevenResourceSupppAimNameInfo.gameObject.activeSelf)
		{
			elevenResourceSupppAimNameInfo.gameObject.SetActive(value: false);
		}
		if (elevenResourceSupppPlayerTitle.gameObject.activeSelf)
		{
			elevenResourceSupppPlayerTitle.gameObject.SetActive(value: false);
		}
		if (elevenResourceSupppPlayerName.gameObject.activeSelf)
		{
			elevenResourceSupppPlayerName.gameObject.SetActive(value: false);
		}
		if (elevenResourceSupppBasePos.gameObject.activeSelf)
		{
			elevenResourceSupppBasePos.gameObject.SetActive(value: false);
		}
		if (elevenResourceSupppBasePosInfo.gameObject.activeSelf)
		{
			elevenResourceSupppBasePosInfo.gameObject.SetActive(value: false);
		}
		if (elevenResourceSupppTimeSlider.gameObject.activeSelf)
		{
			elevenResourceSupppTimeSlider.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Shows the tracking-time group and closes the other five. It always binds its slider and
	/// label as the live timer.
	/// </summary>
	public void ShowAddTraceTime()
	{
		if (!addTraceTimeInfo.gameObject.activeSelf)
		{
			addTraceTimeInfo.gameObject.SetActive(true);
		}
		if (!addTraceTimeTitleInfo.gameObject.activeSelf)
		{
			addTraceTimeTitleInfo.gameObject.SetActive(true);
		}
		if (!addTraceTimeAimInfo.gameObject.activeSelf)
		{
			addTraceTimeAimInfo.gameObject.SetActive(true);
		}
		if (!addTraceTimeAimName.gameObject.activeSelf)
		{
			addTraceTimeAimName.gameObject.SetActive(true);
		}
		if (!addTraceTimeAimNameInfo.gameObject.activeSelf)
		{
			addTraceTimeAimNameInfo.gameObject.SetActive(true);
		}
		if (!addTraceTimePlayerTitle.gameObject.activeSelf)
		{
			addTraceTimePlayerTitle.gameObject.SetActive(true);
		}
		if (!addTraceTimePlayerName.gameObject.activeSelf)
		{
			addTraceTimePlayerName.gameObject.SetActive(true);
		}
		if (!addTraceTimeBasePosInfo.gameObject.activeSelf)
		{
			addTraceTimeBasePosInfo.gameObject.SetActive(true);
		}
		if (!addTraceTimeTimeSlider.gameObject.activeSelf)
		{
			addTraceTimeTimeSlider.gameObject.SetActive(true);
		}
		CloseFiveInfo();
		CloseelevenInfo();
		ColseFifteenAttackInfo();
		ColoseElevenTroopSuppInfo();
		ColseelevenResourceSupppInfo();
		addTraceTimeTitleInfo.text = _titleInfo;
		addTraceTimeAimInfo.text = _aimInfo;
		addTraceTimeAimInfo.color = fontColor;
		addTraceTimeAimNameInfo.text = _titleInfo;
		addTraceTimeAimNameInfo.color = fontColor;
		addTraceTimePlayerName.text = _playeName;
		addTraceTimePlayerName.color = fontColor;
		addTraceTimeBasePosInfo.text = _basePosInfo;
		addTraceTimeBasePosInfo.color = fontColor;
		// Bound without a radar-level check, unlike the other timed groups.
		go = addTraceTimeTimeSlider;
		timeLable = addTraceTimeTimeInfo;
	}

	/// <summary>
	/// Hides the tracking-time group. Its base-position title widget is not touched here, matching
	/// ShowAddTraceTime, which does not activate it either.
	/// </summary>
	private void CloseAddTraceTime()
	{
		if (addTraceTimeInfo.gameObject.activeSelf)
		{
			addTraceTimeInfo.gameObject.SetActive(value: false);
		}
		if (addTraceTimeTitleInfo.gameObject.activeSelf)
		{
			addTraceTimeTitleInfo.gameObject.SetActive(value: false);
		}
		if (addTraceTimeAimInfo.gameObject.activeSelf)
		{
			addTraceTimeAimInfo.gameObject.SetActive(value: false);
		}
		if (addTraceTimeAimName.gameObject.activeSelf)
		{
			addTraceTimeAimName.gameObject.SetActive(value: false);
		}
		if (addTraceTimeAimNameInfo.gameObject.activeSelf)
		{
			addTraceTimeAimNameInfo.gameObject.SetActive(value: false);
		}
		if (addTraceTimePlayerTitle.gameObject.activeSelf)
		{
			addTraceTimePlayerTitle.gameObject.SetActive(value: false);
		}
		if (addTraceTimePlayerName.gameObject.activeSelf)
		{
			addTraceTimePlayerName.gameObject.SetActive(value: false);
		}
		if (addTraceTimeBasePosInfo.gameObject.activeSelf)
		{
			addTraceTimeBasePosInfo.gameObject.SetActive(value: false);
		}
		if (addTraceTimeTimeSlider.gameObject.activeSelf)
		{
			addTraceTimeTimeSlider.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Runs every frame, so the bound slider and label follow the countdown continuously.
	/// </summary>
	private void Update()
	{
		SetTrackProgressBar();
	}

	/// <summary>
	/// Sets the bound slider to the elapsed fraction and the label to the remaining time, formatted
	/// by DateTimeExtend.ToSmartTimeFormatString. The data source follows the same priority as
	/// levelDiffInfoInit: pirate data first, then the track record for type 5, then the march hint.
	/// </summary>
	private void SetTrackProgressBar()
	{
		if (go == null)
		{
			return;
		}
		if (_Piratewatch != null)
		{
			double countDown = _Piratewatch.GetCountDown();
			// Total duration is the end time minus the start time. GetCountDown supplies the
			// remaining part.
			double num = _Piratewatch.PVEInfo.endTime - _Piratewatch.PVEInfo.startTime;
			// Elapsed fraction. For example, a total of 100 and a countdown of 40 give (100 - 40)
			// / 100 = 0.6.
			float num2 = (float)((num - countDown) / num);
			go.value = num2;
			// This reduces to the countdown itself, so with the numbers above the label shows 40.
			float num3 = (float)(num - (num - countDown));
			timeLable.text = DateTimeExtend.ToSmartTimeFormatString((int)num3);
		}
		else if (_cityType == 5)
		{
			// The track record can be null, in which case this frame leaves the slider and label
			// unchanged.
			if (_Normwatch.track != null)
			{
				float num4 = (float)(_Normwatch.track.time / _Normwatch.track.totalTime);
				go.value = num4;
				float num5 = (float)(_Normwatch.track.totalTime - _Normwatch.track.time);
				timeLable.text = DateTimeExtend.ToSmartTimeFormatString((int)num5);
			}
		}
		else if (_Normwatch.hint.march != null)
		{
			float num6 = (float)(_Normwatch.hint.march.currTime / _Normwatch.hint.march.targetTime);
			float num7 = (float)(_Normwatch.hint.march.targetTime - _Normwatch.hint.march.currTime);
			go.value = num6;
			timeLable.text = DateTimeExtend.ToSmartTimeFormatString((int)num7);
		}
	}

	/// <summary>
	/// Opens the single-item window. It returns quietly if the window cannot be opened, and
	/// otherwise passes OnAddTracking as the confirm callback. The label shows the target name,
	/// prefixed with the bracketed alliance tag when one exists.
	/// </summary>
	public void OnAddTimeBtnClick()
	{
		GameObject gameObject = WorldUIMain.Instance.OpenUIWindow("Prefabs/Items/ItemSingle", 0);
		if (gameObject == null)
		{
			return;
		}
		ItemSingle component = gameObject.GetComponent<ItemSingle>();
		if (_Normwatch.track.allianceTag == string.Empty || _Normwatch.track == null)
		{
			component.InitItemSingle(150, OnAddTracking, null, ExlDataMgr.GetText(1082) + ":" + _Normwatch.track.name, 0, "Target");
		}
		else
		{
			component.InitItemSingle(150, OnAddTracking, null, ExlDataMgr.GetText(1082) + ":(" + _Normwatch.track.allianceTag + ")" + _Normwatch.track.name, 0, "Target");
		}
	}

	/// <summary>
	/// Sends the add-tracking request with every field of the current track record, then closes UI
	/// window slot 0, the slot OnAddTimeBtnClick opened.
	/// </summary>
	private void OnAddTracking(object data)
	{
		GameSendMsg.C2SAddTracking(_Normwatch.track.trackRoleId, _Normwatch.track.point, _Normwatch.track.name, _Normwatch.track.countryId, _Normwatch.track.allianceName, _Normwatch.track.allianceTag);
		WorldUIMain.Instance.CloseUIWindow(0);
	}

	/// <summary>
	/// Closes every UI panel through WorldUIMain, not just this one.
	/// </summary>
	public void OnColse()
	{
		WorldUIMain.Instance.CloseAllUIPanel();
	}

	/// <summary>
	/// Acts only when the player is not already in the world scene. It switches scene, closes the
	/// panels, moves the view to _unit and, if that land's object is loaded, makes it blink there
	/// before closing the back panel.
	/// </summary>
	public void GoToPos()
	{
		if (!WorldUIMain.Instance.isInWorld)
		{
			WorldUIMain.Instance.OnSceneChange(null, true);
			WorldUIMain.Instance.CloseAllUIPanel();
			WorldUnit u = World.TransformLandToUnit(_unit.x, _unit.y);
			WorldLandData worldLandData = World.Instance.GetWorldLandData(_unit.x, _unit.y);
			WorldUIMain.Instance.GotoPositionByUnit(_unit.x, _unit.y);
			// The land data or its object may not exist yet after the scene change, so the blink
			// effect is skipped in that case.
			if (worldLandData != null && worldLandData.worldLandObj != null)
			{
				worldLandData.worldLandObj.SetBlinkEffect(_unit.x, _unit.y);
			}
			BackPanel.Close();
		}
	}
}
