/*
 * Holds the sprite and panel references for four radar detail layouts, each under its own root
 * GameObject: the five group, the fifteen attack group, the eleven troop supply group and the
 * eleven resource supply group. RadarLevelDiffPanel picks one layout per alert, tints the title
 * backgrounds red or green, sets a centre sprite name and then calls that layout's Show method.
 * Each Show method switches on the root and the sprites it lists, and its private Close
 * counterpart switches the same objects off. OnColse hands closing of the whole window to
 * WorldUIMain.
 */
using UnityEngine;

public class LevelDiffPanel : MonoBehaviour {
	
	/// <summary>
	/// Five group: the root plus the centre background, up and down sprites and their two title
	/// backgrounds. ShowfivePanel and ClosefivePanel toggle these six objects together, and
	/// RadarLevelDiffPanel sets fiveCenterBg's sprite name for every march type before showing it.
	/// </summary>
	public GameObject fivePanel;
	public UISprite fiveCenterBg;
	public UISprite fiveCenterDown;
	public UISprite fiveCenterUp;
	public UISprite fiveCenterUpBg;
	public UISprite fiveCenterDownBg;

	/// <summary>
	/// Fifteen attack group, used by RadarLevelDiffPanel for attack alerts at levels 11 to 21.
	/// fifteenCenterIcons is the one sprite here that the show and close methods never touch, so
	/// its own active state is not changed by this class.
	/// </summary>
	public GameObject fifteenAttackPanel;
	public UISprite fifteenInfoCenterBg;
	public UISprite fifteenInfoCenterDown;
	public UISprite fifteenInfoCenterUp;
	public UISprite fifteenCenterBg;
	public UISprite fifteenCenterDown;
	public UISprite fifteenCenterUp;
	public UISprite fifteenCenterIcons;
	public UISprite fifteenCenterUpBg;
	public UISprite fifteenCenterDownBg;
	
	/// <summary>
	/// Eleven troop supply group, shown by RadarLevelDiffPanel for supply alerts at level 11 and
	/// above.
	/// </summary>
	public GameObject elevenTroopSuppPanel;
	public UISprite elevenTroopInfoCenterBg;
	public UISprite elevenTroopInfoCenterDown;
	public UISprite elevenTroopInfoCenterUp;
	public UISprite elevenTroopInfoUpBg;
	public UISprite elevenTroopInfoDownBg;
	
	/// <summary>
	/// elevenResourceSuppCenterBg is not switched by ShowelevenResourceSuppPanel or its close
	/// method, while every other sprite in this group is.
	/// </summary>
	public GameObject elevenResourceSuppPanel;//资源补给
	public UISprite elevenResourceSuppCenterBg;
	public UISprite elevenResourceSuppCenterDown;
	public UISprite elevenResourceSuppCenterUp;
	public UISprite elevenResourceSuppInfoCenterBg;
	public UISprite elevenResourceSuppInfoCenterDown;
	public UISprite elevenResourceSuppInfoCenterUp;
	public UISprite elevenResourceSuppInfoUpBg;
	public UISprite elevenResourceSuppInfoDownBg;
	int _cityType = 0;//层别类型：1：五层 2 ：十五层 3 :十一层部队补给 4：十一层资源补给
	int _RaderLevel = 0;//雷达强度
	/// <summary>
	/// Filled by RadarLevelDiffPanel through Init with a type code (1 or 4), the radar level, a
	/// carrier and a troop list: RadarActtrkShipList for watch info on attacks, RadarTroopShipList
	/// for pirate attacks and for supply alerts.
	/// </summary>
	public WatchTowerDetailTroop RadarActtrkShipList;
	public WatchTowerDetailTroop RadarTroopShipList;

	/// <summary>
	/// Only records the two values; it neither shows a layout nor sets colours, so the matching
	/// Show method still has to be called.
	/// </summary>
	public void levelDiffPanelInit( int type,int level) {//初始类型，强度
		_cityType = type;
		_RaderLevel = level;
	}

	/// <summary>
	/// Tints the up and down title backgrounds of all four groups. Setting color does not change
	/// whether a sprite is active, so this can run before the Show method, which is the order
	/// RadarLevelDiffPanel uses.
	/// </summary>
	public void SetRedBgTitleColor() {
		// Components are in the 0 to 1 range: r = 1, g = 0, b = 5/255 ≈ 0.02, alpha = 1.
		Color RedColorBg = new Color( 1,0f,5f/255f,1.0f);
		fiveCenterUpBg.color = RedColorBg;
		fiveCenterDownBg.color = RedColorBg;

		fifteenCenterUpBg.color = RedColorBg;
		fifteenCenterDownBg.color = RedColorBg;

		fifteenCenterUpBg.color = RedColorBg;
		fifteenCenterDownBg.color = RedColorBg;

		elevenTroopInfoUpBg.color = RedColorBg;
		elevenTroopInfoDownBg.color = RedColorBg;

		elevenTroopInfoUpBg.color = RedColorBg;
		elevenTroopInfoDownBg.color = RedColorBg;

		elevenResourceSuppInfoUpBg.color = RedColorBg;
		elevenResourceSuppInfoDownBg.color = RedColorBg;
	}
	/// <summary>
	/// Same sprites as SetRedBgTitleColor; whichever of the two runs last decides the colour.
	/// </summary>
	public void SetGreenBgTitleColor() {
		// Works out to r = 19/255 ≈ 0.075, g = 1, b = 5/255 ≈ 0.02, alpha 1. The f suffix makes
		// each division floating point; as an integer division 19/255 would be 0.
		Color GreenColorBg = new Color( 19/255f,255.0f/255f,5/255f,1.0f);
		fiveCenterUpBg.color = GreenColorBg;
		fiveCenterDownBg.color = GreenColorBg;
		
		fifteenCenterUpBg.color = GreenColorBg;
		fifteenCenterDownBg.color = GreenColorBg;
		
		fifteenCenterUpBg.color = GreenColorBg;
		fifteenCenterDownBg.color = GreenColorBg;
		
		elevenTroopInfoUpBg.color = GreenColorBg;
		elevenTroopInfoDownBg.color = GreenColorBg;
		
		elevenTroopInfoUpBg.color = GreenColorBg;
		elevenTroopInfoDownBg.color = GreenColorBg;
		
		elevenResourceSuppInfoUpBg.color = GreenColorBg;
		elevenResourceSuppInfoDownBg.color = GreenColorBg;
	}

	/// <summary>
	/// A sprite is visible only when it and the root above it are both active, so this switches on
	/// the root and every child sprite. The activeSelf checks skip SetActive for objects that are
	/// already on, so calling it twice leaves the state unchanged.
	/// </summary>
	public void ShowfivePanel() {
		if (!fivePanel.gameObject.activeSelf) {
			fivePanel.gameObject.SetActive(true);
		}
		if (!fiveCenterBg.gameObject.activeSelf) {
			fiveCenterBg.gameObject.SetActive(true);
		}
		if (!fivePanel.gameObject.activeSelf) {
			fivePanel.gameObject.SetActive(true);
		}
		if (!fiveCenterDown.gameObject.activeSelf) {
			fiveCenterDown.gameObject.SetActive(true);
		}
		if (!fiveCenterUp.gameObject.activeSelf) {
			fiveCenterUp.gameObject.SetActive(true);
		}
		if (!fiveCenterUpBg.gameObject.activeSelf) {
			fiveCenterUpBg.gameObject.SetActive(true);
		}
		if (!fiveCenterDownBg.gameObject.activeSelf) {
			fiveCenterDownBg.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Switches off the same objects that ShowfivePanel switches on. It is private, so only code
	/// inside this class can hide the five group this way.
	/// </summary>
	void ClosefivePanel() {
		if (fivePanel.gameObject.activeSelf) {
			fivePanel.gameObject.SetActive(false);
		}
		if (fiveCenterBg.gameObject.activeSelf) {
			fiveCenterBg.gameObject.SetActive(false);
		}
		if (fivePanel.gameObject.activeSelf) {
			fivePanel.gameObject.SetActive(false);
		}
		if (fiveCenterDown.gameObject.activeSelf) {
			fiveCenterDown.gameObject.SetActive(false);
		}
		if (fiveCenterUp.gameObject.activeSelf) {
			fiveCenterUp.gameObject.SetActive(false);
		}
		if (fiveCenterUpBg.gameObject.activeSelf) {
			fiveCenterUpBg.gameObject.SetActive(false);
		}
		if (fiveCenterDownBg.gameObject.activeSelf) {
			fiveCenterDownBg.gameObject.SetActive(false);
		}
	}

	#region 十五层

	#region 十五层攻击

	/// <summary>
	/// Switches on the root, the three info sprites, the centre background, the up and down sprites
	/// and both title backgrounds; fifteenCenterIcons keeps whatever state it already has.
	/// </summary>
	public void ShowfifteenAttackPanel() {
		if (!fifteenAttackPanel.gameObject.activeSelf) {
			fifteenAttackPanel.gameObject.SetActive(true);
		}
		if (!fifteenInfoCenterBg.gameObject.activeSelf) {
			fifteenInfoCenterBg.gameObject.SetActive(true);
		}
		if (!fifteenInfoCenterDown.gameObject.activeSelf) {
			fifteenInfoCenterDown.gameObject.SetActive(true);
		}
		if (!fifteenInfoCenterUp.gameObject.activeSelf) {
			fifteenInfoCenterUp.gameObject.SetActive(true);
		}
		if (!fifteenInfoCenterUp.gameObject.activeSelf) {
			fifteenInfoCenterUp.gameObject.SetActive(true);
		}
		if (!fifteenCenterBg.gameObject.activeSelf) {
			fifteenCenterBg.gameObject.SetActive(true);
		}
		if (!fifteenCenterDown.gameObject.activeSelf) {
			fifteenCenterDown.gameObject.SetActive(true);
		}
		if (!fifteenCenterUp.gameObject.activeSelf) {
			fifteenCenterUp.gameObject.SetActive(true);
		}
		if (!fifteenCenterUpBg.gameObject.activeSelf) {
			fifteenCenterUpBg.gameObject.SetActive(true);
		}
		if (!fifteenCenterDownBg.gameObject.activeSelf) {
			fifteenCenterDownBg.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Switches off the same objects that ShowfifteenAttackPanel switches on, with the same
	/// activeSelf guard on each.
	/// </summary>
	void ClosefifteenAttackPanel() {
		if (fifteenAttackPanel.gameObject.activeSelf) {
			fifteenAttackPanel.gameObject.SetActive(false);
		}
		if (fifteenInfoCenterBg.gameObject.activeSelf) {
			fifteenInfoCenterBg.gameObject.SetActive(false);
		}
		if (fifteenInfoCenterDown.gameObject.activeSelf) {
			fifteenInfoCenterDown.gameObject.SetActive(false);
		}
		if (fifteenInfoCenterUp.gameObject.activeSelf) {
			fifteenInfoCenterUp.gameObject.SetActive(false);
		}
		if (fifteenInfoCenterUp.gameObject.activeSelf) {
			fifteenInfoCenterUp.gameObject.SetActive(false);
		}
		if (fifteenCenterBg.gameObject.activeSelf) {
			fifteenCenterBg.gameObject.SetActive(false);
		}
		if (fifteenCenterDown.gameObject.activeSelf) {
			fifteenCenterDown.gameObject.SetActive(false);
		}
		if (fifteenCenterUp.gameObject.activeSelf) {
			fifteenCenterUp.gameObject.SetActive(false);
		}
		if (fifteenCenterUpBg.gameObject.activeSelf) {
			fifteenCenterUpBg.gameObject.SetActive(false);
		}
		if (fifteenCenterDownBg.gameObject.activeSelf) {
			fifteenCenterDownBg.gameObject.SetActive(false);
		}
	}
	#endregion

	#endregion

	#region 十一层
	#region 十一层部队补给

	/// <summary>
	/// Switches on the troop supply root, the three info centre sprites and the up and down info
	/// backgrounds that the colour methods tint.
	/// </summary>
	public void ShowelelevenTroopSuppPanel() {
		if (!elevenTroopSuppPanel.gameObject.activeSelf) {
			elevenTroopSuppPanel.gameObject.SetActive(true);
		}
		if (!elevenTroopInfoCenterBg.gameObject.activeSelf) {
			elevenTroopInfoCenterBg.gameObject.SetActive(true);
		}
		if (!elevenTroopInfoCenterDown.gameObject.activeSelf) {
			elevenTroopInfoCenterDown.gameObject.SetActive(true);
		}
		if (!elevenTroopInfoCenterUp.gameObject.activeSelf) {
			elevenTroopInfoCenterUp.gameObject.SetActive(true);
		}
		if (!elevenTroopInfoUpBg.gameObject.activeSelf) {
			elevenTroopInfoUpBg.gameObject.SetActive(true);
		}
		if (!elevenTroopInfoDownBg.gameObject.activeSelf) {
			elevenTroopInfoDownBg.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Switches off the objects that ShowelelevenTroopSuppPanel switches on, so showing and then
	/// closing returns each one to inactive.
	/// </summary>
	void ColseelelevenTroopSuppPanel() {
		if (elevenTroopSuppPanel.gameObject.activeSelf) {
			elevenTroopSuppPanel.gameObject.SetActive(false);
		}
		if (elevenTroopInfoCenterBg.gameObject.activeSelf) {
			elevenTroopInfoCenterBg.gameObject.SetActive(false);
		}
		if (elevenTroopInfoCenterDown.gameObject.activeSelf) {
			elevenTroopInfoCenterDown.gameObject.SetActive(false);
		}
		if (elevenTroopInfoCenterUp.gameObject.activeSelf) {
			elevenTroopInfoCenterUp.gameObject.SetActive(false);
		}
		if (elevenTroopInfoUpBg.gameObject.activeSelf) {
			elevenTroopInfoUpBg.gameObject.SetActive(false);
		}
		if (elevenTroopInfoDownBg.gameObject.activeSelf) {
			elevenTroopInfoDownBg.gameObject.SetActive(false);
		}
	}
	#endregion
	#region 十一层资源补给

	/// <summary>
	/// Switches on the resource supply root, its centre up and down sprites, the info centre
	/// sprites and both info backgrounds, leaving elevenResourceSuppCenterBg unchanged.
	/// </summary>
	public void ShowelevenResourceSuppPanel() {
		if (!elevenResourceSuppPanel.gameObject.activeSelf) {
			elevenResourceSuppPanel.gameObject.SetActive(true);
		}
		if (!elevenResourceSuppCenterDown.gameObject.activeSelf) {
			elevenResourceSuppCenterDown.gameObject.SetActive(true);
		}
		if (!elevenResourceSuppCenterUp.gameObject.activeSelf) {
			elevenResourceSuppCenterUp.gameObject.SetActive(true);
		}
		if (!elevenResourceSuppInfoCenterBg.gameObject.activeSelf) {
			elevenResourceSuppInfoCenterBg.gameObject.SetActive(true);
		}
		if (!elevenResourceSuppInfoCenterDown.gameObject.activeSelf) {
			elevenResourceSuppInfoCenterDown.gameObject.SetActive(true);
		}
		if (!elevenResourceSuppInfoCenterUp.gameObject.activeSelf) {
			elevenResourceSuppInfoCenterUp.gameObject.SetActive(true);
		}
		if (!elevenResourceSuppInfoUpBg.gameObject.activeSelf) {
			elevenResourceSuppInfoUpBg.gameObject.SetActive(true);
		}
		if (!elevenResourceSuppInfoDownBg.gameObject.activeSelf) {
			elevenResourceSuppInfoDownBg.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Switches off the same eight objects that ShowelevenResourceSuppPanel switches on.
	/// </summary>
	void ColseelevenResourceSuppPanel() {
		if (elevenResourceSuppPanel.gameObject.activeSelf) {
			elevenResourceSuppPanel.gameObject.SetActive(false);
		}
		if (elevenResourceSuppCenterDown.gameObject.activeSelf) {
			elevenResourceSuppCenterDown.gameObject.SetActive(false);
		}
		if (elevenResourceSuppCenterUp.gameObject.activeSelf) {
			elevenResourceSuppCenterUp.gameObject.SetActive(false);
		}
		if (elevenResourceSuppInfoCenterBg.gameObject.activeSelf) {
			elevenResourceSuppInfoCenterBg.gameObject.SetActive(false);
		}
		if (elevenResourceSuppInfoCenterDown.gameObject.activeSelf) {
			elevenResourceSuppInfoCenterDown.gameObject.SetActive(false);
		}
		if (elevenResourceSuppInfoCenterUp.gameObject.activeSelf) {
			elevenResourceSuppInfoCenterUp.gameObject.SetActive(false);
		}
		if (elevenResourceSuppInfoUpBg.gameObject.activeSelf) {
			elevenResourceSuppInfoUpBg.gameObject.SetActive(false);
		}
		if (elevenResourceSuppInfoDownBg.gameObject.activeSelf) {
			elevenResourceSuppInfoDownBg.gameObject.SetActive(false);
		}
	}
	#endregion
	#endregion

	/// <summary>
	/// Does not hide any group itself; closing is done by the WorldUIMain singleton's
	/// CloseOnUIWindow.
	/// </summary>
	public void OnColse(){

		WorldUIMain.Instance.CloseOnUIWindow();

	}
}
