/*
 * Fills the radar detail view for one incoming march, using either pirate animation data or a
 * server watch message. Each init overload stores its source, clears the other one and passes the
 * data to LevelDiffInfo. It then reads the current watch tower level, hands the type, level and
 * target text to LevelDiffInfo, and picks a LevelDiffPanel layout and ship lists from the march
 * type and the level.
 */
using net_pb;
using System;
using System.Collections.Generic;
using UnityEngine;

public class RadarLevelDiffPanel : MonoBehaviour {
	
	/// <summary>
	/// Background sprite names: attack, garrison and chase alerts use RedGongji, aid and supply
	/// alerts use GreenYuanzhu.
	/// </summary>
	const string RedGongji = "TY-hongsebeigongjitishidi";
	const string GreenYuanzhu = "TY-lvseyuanzhutishidi";
	public LevelDiffInfo levelDiffInfo;
	public LevelDiffPanel levelDiffPanel;

	int _marchType = 0;//1：红色攻击 2：绿色援助 5:红色追击
	int _RaderLevel = 0;//雷达强度
	int _Pirate = 0;//海盗强度
	string _titleInfo;
	string _aimInfo;
	string _aimNameInfo;
	string _basePosInfo;
	string _AllianceNameInfo;
	string _cvNameInfo;
	string _marchInfo;
	static RadarLevelDiffPanel Single;
	/// <summary>
	/// Exactly one of these two is non-null after an init call, and SetShowInfo uses the null
	/// checks to tell pirate data from server watch info.
	/// </summary>
	PirateAnimationData _Piratewatch = null;
	net_pb.S2CWatchInfo _WatchInfo = null;
	void Start() {
		Single = this;
	}
	public void RadarLevelDiffPanelInit( PirateAnimationData watch,int type,string aimInfo) {
		_WatchInfo = null;
		_Piratewatch = watch;
		_aimInfo = aimInfo;
		_marchType = type;
		levelDiffInfo.SetDataStrctLevelDiffInfo(watch);
		InitInfo();
	}
	public void RadarLevelDiffPanelInit(net_pb.S2CWatchInfo watch,int type,string aimInfo) {
		_Piratewatch = null;
		_WatchInfo = watch;
		_aimInfo = aimInfo;
		_marchType = type;
		levelDiffInfo.SetDataStrctLevelDiffInfo(watch);
		InitInfo();
	}
	/// <summary>
	/// Reads the tower level again on every init, so the layout follows the level current at that
	/// moment.
	/// </summary>
	void InitInfo() {
		_RaderLevel = Game.CityMgr.GetWatchTowerLevel();
		levelDiffInfo.levelDiffInfoInit( _marchType,_RaderLevel,_aimInfo);
		SetShowInfo();
	}
	
	/// <summary>
	/// Level ranges for attack, aid and supply: 1–5 gives the five layout with five info, 6–10 the
	/// five layout with eleven info, and 11 and above the type's own layout.
	/// </summary>
	void SetShowInfo() {
		switch (_marchType) {
		case 1://攻击
			levelDiffPanel.SetRedBgTitleColor();
			// Fills the ship list before any panel is shown. Levels above 21 run only this block
			// and match no branch below.
			if (_RaderLevel > 15) {
				if (_Piratewatch != null) {
					S2CAirCraftCarrierMini t = new S2CAirCraftCarrierMini();
					// Builds the pirate key as level + num * 21, so level 3 with num 2 gives 3 +
					// 42 = 45. The same key fetches the carrier id, level, HP and troop list.
					t.infoId = ExlField_PirateData.GetCVIdByPirateId(_Piratewatch.PVEInfo.level + _Piratewatch.PVEInfo.num * 21);
					t.level = ExlField_PirateData.GetCVLvByPirateId(_Piratewatch.PVEInfo.level + _Piratewatch.PVEInfo.num * 21);
					t.currentHp = ExlField_PirateData.GetCVHp(_Piratewatch.PVEInfo.level + _Piratewatch.PVEInfo.num * 21);
					List<net_pb.S2CGridWarShip> tt = ExlField_PirateData.GetCVTroopList(_Piratewatch.PVEInfo.level + _Piratewatch.PVEInfo.num * 21);
					levelDiffPanel.RadarTroopShipList.Init(1, _RaderLevel, t, tt);
					levelDiffPanel.fifteenCenterBg.spriteName = RedGongji;
				} else {
					levelDiffPanel.RadarActtrkShipList.Init(1, _RaderLevel, _WatchInfo.hint.troopInfo.airCraft, _WatchInfo.hint.troopInfo.typeTroop);
				}
			}
			levelDiffPanel.fiveCenterBg.spriteName = RedGongji;
			
			if (_RaderLevel < 6) {

				levelDiffInfo.ShowFiveInfo();
				levelDiffPanel.ShowfivePanel();
			} else if (_RaderLevel < 11) {

				levelDiffInfo.ShowelevenInfo();
				levelDiffPanel.ShowfivePanel();
			} else if (_RaderLevel < 16) {
				levelDiffInfo.ShowFifteenAttackInfo();
				levelDiffPanel.ShowfifteenAttackPanel();
				if (_WatchInfo != null) {
					levelDiffPanel.RadarActtrkShipList.Init(1, _RaderLevel, _WatchInfo.hint.troopInfo.airCraft, _WatchInfo.hint.troopInfo.typeTroop);
				}
			} else if (_RaderLevel <= 21) {
				levelDiffPanel.fifteenCenterBg.spriteName = RedGongji;
				levelDiffInfo.ShowFifteenAttackInfo();
				levelDiffPanel.ShowfifteenAttackPanel();
				if (_WatchInfo != null) {
					levelDiffPanel.RadarActtrkShipList.Init(1, _RaderLevel, _WatchInfo.hint.troopInfo.airCraft, _WatchInfo.hint.troopInfo.typeTroop);
				}
			}
			break;
		case 2://援助
			levelDiffPanel.SetGreenBgTitleColor();
			levelDiffPanel.fiveCenterBg.spriteName = GreenYuanzhu;
			if (_RaderLevel < 6) {
				levelDiffInfo.ShowFiveInfo();
				
				levelDiffPanel.ShowfivePanel();
			} else if (_RaderLevel < 11) {
				levelDiffInfo.ShowelevenInfo();
				
				levelDiffPanel.ShowfivePanel();
			} else {
				
				levelDiffPanel.elevenResourceSuppInfoCenterBg.spriteName = GreenYuanzhu;

				levelDiffInfo.ShowelevenResourceSupppInfo();
				
				levelDiffPanel.ShowelevenResourceSuppPanel();
			}
			break;
		// Garrison sets no title colour, so the tint from an earlier call stays.
		case 3://驻扎
			levelDiffPanel.fiveCenterBg.spriteName = RedGongji;
			if (_RaderLevel < 6) {
				levelDiffInfo.ShowFiveInfo();
				
				levelDiffPanel.ShowfivePanel();
			} else {
				levelDiffInfo.ShowelevenInfo();
				levelDiffPanel.ShowfivePanel();
			}
			break;
		case 4://补给
			levelDiffPanel.fiveCenterBg.spriteName = GreenYuanzhu;
			levelDiffPanel.SetGreenBgTitleColor();
			if (_RaderLevel < 6) {
				levelDiffInfo.ShowFiveInfo();
				
				levelDiffPanel.ShowfivePanel();
			} else if (_RaderLevel <11) {
				levelDiffInfo.ShowelevenInfo();
				levelDiffPanel.ShowfivePanel();
			} else {
				// Reads _WatchInfo, so this branch expects the S2CWatchInfo overload to have been
				// used.
				levelDiffPanel.elevenResourceSuppInfoCenterBg.spriteName = GreenYuanzhu;
				levelDiffPanel.RadarTroopShipList.Init(4, _RaderLevel,_WatchInfo.hint.troopInfo.airCraft,_WatchInfo.hint.troopInfo.typeTroop);
				levelDiffInfo.ShowElevenTroopSuppInfo();
				levelDiffPanel.ShowelelevenTroopSuppPanel();
			}
			break;
		// Chase ignores the radar level and always uses the five layout with trace time.
		case 5://追击
			levelDiffPanel.SetRedBgTitleColor();
			levelDiffPanel.fiveCenterBg.spriteName = RedGongji;
			levelDiffInfo.ShowAddTraceTime();
			levelDiffPanel.ShowfivePanel();
			break;
		}
	}
}
