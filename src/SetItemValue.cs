/*
 * Drives one cell of the More grid from a config row. Init stores the row and sets its translated
 * name and icon, and for row ID 20 it also enables a counter badge. OnEnable repeats the label,
 * icon and badge refresh, then subscribes to the language-change and role-data events so they stay
 * current until OnDisable. A click plays the row's sound clip and then opens the panel or service
 * chosen by the row's ID; an unknown ID shows a single-button message instead.
 */
using UnityEngine;

public class SetItemValue : MonoBehaviour
{
	public UILabel desc;
	public UITexture image;

	public GameObject NumAll;
	public UILabel NumLabel;

	/// <summary>
	/// Null until Init runs. The cell is instantiated before Init, so OnEnable's first
	/// RefreshLanguage finds no row and does nothing.
	/// </summary>
	private ExlRow row;

	//建筑
	private  net_pb.S2CBuildingInfo infoItem;
	/// <summary>
	/// Set only by Init for row ID 20; while it is false, RefreshNum keeps the badge hidden.
	/// </summary>
	private  bool IsLottery =false;

	void OnEnable ()
	{
		RefreshLanguage ();
		RefreshNum ();

		Singleton<Game>.Instance.ChangeLanguageEvt+=RefreshLanguage;
		Singleton<Game>.Instance.RoleDataUpdateTo+=RefreshNum;
	}

	void OnDisable ()
	{
		Singleton<Game>.Instance.ChangeLanguageEvt-=RefreshLanguage;
		Singleton<Game>.Instance.RoleDataUpdateTo-=RefreshNum;
	}

	/// <summary>
	/// The badge shows RoleData[110] only when RoleData[107] equals 1 and RoleData[110] is at least
	/// 1. For example, values 1 and 3 show "3", while 1 and 0 hide the badge.
	/// </summary>
	private  void RefreshNum(){

		if (IsLottery) {
			if (Singleton<Game>.Instance.RoleData[107] == 1 && Singleton<Game>.Instance.RoleData[110] >= 1) {
				NumAll.SetActive (true);
				NumLabel.text = Singleton<Game>.Instance.RoleData [110].ToString();
			} else {
				NumAll.SetActive(false);
			}
		} else {
			NumAll.SetActive(false);
		}
	}

	void RefreshLanguage ()
	{
		// An icon value of "0" means the image comes from a language resource. The language saved
		// under the SystemLanguage pref is used, or the device language when that pref's result is
		// null or empty. Any other icon value is loaded directly as a texture path.
		if (row != null) {
			
			desc.text = ExlDataMgr.GetTranslation (row.GetRowField (ExlField_More.Name).ToString ());
			if (row.GetRowField (ExlField_More.Icon).ToString () == "0") {

				string language = Global.checkLanguage (PlayerPrefs.GetString ("SystemLanguage"));
				if (language == null || language == string.Empty) {
					language = Global.checkLanguage (Application.systemLanguage.ToString ());
				} else {
					language = Global.checkLanguage (PlayerPrefs.GetString ("SystemLanguage"));
				}
				string resStr = ExlField_Language.getResByLanguageName (language).ToString ();
				image.mainTexture = GameAssetCache.LoadTexture (resStr, false, true, true);
			} else {
				image.mainTexture = GameAssetCache.LoadTexture (row.GetRowField (ExlField_More.Icon).ToString (), false, true, true);
			}
		}
	}

	public void Init (ExlRow row)
	{
		this.row = row;

		// The badge refresh has to run here because OnEnable's earlier RefreshNum ran while
		// IsLottery was still false.
		if((int)row.GetRowField(ExlField_More.ID)==20){
			IsLottery=true;
			RefreshNum();
		}
	
		desc.text = ExlDataMgr.GetTranslation (row.GetRowField (ExlField_More.Name).ToString ());

		// This one icon path gets its own offset and a 56 by 56 size.
		if (row.GetRowField (ExlField_More.Icon).ToString () == "Textures/CommonIcons/ANicom-jinbi") {
			image.transform.localPosition=new Vector3(-5,5,0);
			image.width = 56;
			image.height = 56;
		}

		// This is the same language lookup as in RefreshLanguage, plus a fixed 50 by 50 size that
		// RefreshLanguage does not reapply.
		if (row.GetRowField (ExlField_More.Icon).ToString () == "0") {

			string language = Global.checkLanguage (PlayerPrefs.GetString ("SystemLanguage"));
			if (language == null || language == string.Empty) {
				language = Global.checkLanguage (Application.systemLanguage.ToString ());
			} else {
				language = Global.checkLanguage (PlayerPrefs.GetString ("SystemLanguage"));
			}
			string resStr = ExlField_Language.getResByLanguageName (language).ToString ();
			image.mainTexture = GameAssetCache.LoadTexture (resStr, false, true, true);
			image.width = image.height = 50;

		} else {
			image.mainTexture = GameAssetCache.LoadTexture (row.GetRowField (ExlField_More.Icon).ToString (), false, true, true);
		}

	}

	void OnClick(){
		// The sound plays for every click before dispatch, including IDs that fall through to the
		// default message.
		SelectAudio (row);
		// 打开相应的功能界面
		switch ((int)row.GetRowField (ExlField_More.ID)) {
		case 1:
			WorldUIMain.Instance.OpenCommonUIPanel ("Prefabs/RoleAttrbutePrefab/RoleAttrbute", 1);
			break;
		case 2:
			// The ranking panel and the chat block window each need Init called on a component of
			// the returned object after they open.
			GameObject obRang = WorldUIMain.Instance.OpenCommonUIPanel ("Prefabs/Ranking/RankingPanel", 0);
			obRang.GetComponent<RankingUI> ().Init ();
			break;
        case 9:
            WorldUIMain.Instance.OpenWindows("Prefabs/PlayerAddAllianceSearchPanel/PlayerAddAllianceSearchPanel", false);
            break;
		case 10:
			FunPlus_SDK.Instance.openFunplusUserCenterPanel ();
			break;
        case 11:
            GameObject gameOb = WorldUIMain.Instance.OpenWindows("Prefabs/Chat/ChatBlockManage", false);
            gameOb.GetComponent<ChatBlockManage>().Init();
            break;
		case 12:
			WorldUIMain.Instance.OpenWindows ("Prefabs/PushNotificationPrefab/PushNotificationPanel",false);
			break;
		case 13:
			WorldUIMain.Instance.OpenWindows ("Prefabs/MusicVolumeControl/MusicVolumeControlPanel",false);
			break;
		case 14:
			WorldUIMain.Instance.OpenWindows ("Prefabs/More/BattleVolumeControlPanel",false);
			break;
		case 15:
			WorldUIMain.Instance.OpenWindows ("Prefabs/More/ReconfirmControlPanel",false);
			break;
		case 16:
			WorldUIMain.Instance.OpenCommonUIPanel ("Prefabs/Language/Language", 0);
			break;
		case 17:
			WorldUIMain.Instance.OpenWindows ("Prefabs/ExchangeCode/ExchangeCodeUI",false);
			break;
		case 18:
			FunPlus_SDK.Instance.OpenHelpShift ();
			break;
		case 19:
			WorldUIMain.Instance.OpenCommonUIPanel ("Prefabs/SwitchServer/SwitchServerPanel", 0);
			break;
		case 20:
			OpenLottery();
			break;

		default:
			MessageCase infoPanel = new MessageCase ();
			infoPanel.ShowSingleBtn (ExlDataMgr.GetText (3302), null);
			break;
		}
	}


	private  void OpenLottery(){
		// When RoleData[107] is 0 the lottery stays closed and a message is pushed instead; any
		// other value opens the lottery UI.
		if (Singleton<Game>.Instance.RoleData [107] == 0) {
			// The required level is the second argument of game config entry 64, parsed as an
			// integer. int.Parse throws if that value is not numeric.
			int lv=int.Parse(ExlField_GameConfig.GetArg2(64));

			// If the CVBase level is below that level, message -20012 is pushed and carries the
			// required level; otherwise -20014 is pushed.
			if (Game.CityMgr.BuildLevel (BuildingType.CVBase) < lv) {
				Singleton<MessageTotalMgr>.Instance.PushMessage(-20012,false,34,1,lv);
			} else {
				Singleton<MessageTotalMgr>.Instance.PushMessage (-20014, false);
			}

		} else {
			WorldUIMain.Instance.OpenCommonUIPanel ("Prefabs/Lottery/LotteryUI", 0);
		}

	}

	void SelectBuilding (BuildingType type)
	{
		infoItem = HasBuildInfo (type);

		if (infoItem != null) {
			if (infoItem.level == 1 && infoItem.state == 2) {
				MessageCase infoPanel = new MessageCase ();
				infoPanel.ShowSingleBtn (string.Format (ExlDataMgr.GetText (3303), type.ToString (), GetTextsByType (type)), null);
				return;
			}			
			GameObject buildingUI;
			MoreUI.cityBuildingDict.TryGetValue ((BuildingType)infoItem.type, out buildingUI);

			if (buildingUI != null) {
				WorldUIMain.Instance.CloseAllUIPanel ();
				GameObject ob = WorldUIMain.Instance.OpenCommonUIPanel (buildingUI, 0);

				if (ob == null)
					return;
				switch ((BuildingType)infoItem.type) {
				case BuildingType.Mine:
				case BuildingType.Quarry:
				case BuildingType.Loggingcamp:
				case BuildingType.Farm:
                case BuildingType.Villa:
					//资源田和豪宅
					ob.GetComponent<ResourceBuildingMgr>().Init(infoItem);
					break;

				case BuildingType.Marketplace:
					//集市
					ob.GetComponent<MarketplaceUI> ().InitMarketplace (infoItem);
					break;

				case BuildingType.Dock:
					//码头
					ob.GetComponent<DockUI> ().Init (infoItem);
					break;

				case BuildingType.Barracks:
					//兵营
					ob.GetComponent<DockyardUI> ().Init (infoItem);
					break;

				case BuildingType.ArmTower:
					//战争大厅
					ob.GetComponent<HallOfWarUI> ().InitHallWarUI (infoItem);
					break;

				case BuildingType.Storehouse:
					//仓库
					ob.GetComponent<StoreHouseUI> ().InitStoreHouse (infoItem);
					break;

				case BuildingType.CVBase:
					ob.GetComponent<CVBaseUI> ().InitStrongholdUI (infoItem);
					break;

				case BuildingType.Radar:
					//瞭望塔
					ob.GetComponent<WatchTowerMain> ().Init (infoItem);
					break;

				case BuildingType.WarshipLab:
					//军舰学院
					ob.GetComponent<WarshipAcademyUI> ().Init (infoItem);
					break;

				case BuildingType.ImprovedLab:
					//强化学院
					ob.GetComponent<StrengthenAcademyUI> ().Init (infoItem);
					break;

					
				}
			}
			
		}
		
		else {
			MessageCase infoPanel = new MessageCase ();
			infoPanel.ShowSingleBtn (string.Format (ExlDataMgr.GetText(3304), ExlDataMgr.GetTranslation (ExlDataMgr.Building.GetField((int)type,ExlField_Building.BuildingName).ToString()),GetTextsByType (type),null), null);
		}
		
	}

	private net_pb.S2CBuildingInfo HasBuildInfo (BuildingType type)
	{
		foreach(net_pb.S2CBuildingInfo build in Game.CityMgr.MainCityInfo.building_info){
			if ((int)type == build.type) {
				return build;
			}
		}
		
		return null;
	}

	string GetTextsByType (BuildingType type)
	{
		switch (type) {
		case BuildingType.Barracks:
			return ExlDataMgr.GetText (3305);
		case BuildingType.Dock:
			return ExlDataMgr.GetText (3306);
		case BuildingType.ImprovedLab:
			return ExlDataMgr.GetText (3307);
		default:
			return string.Empty;
		}
	}

	private void SelectAudio (ExlRow row)
	{
		if (row != null) { 
			// The clip path is read from the fifth entry of the row's field list by position, not
			// by field name. A null row, or a clip that fails to load, plays nothing.
			AudioClip clip = GameAssetCache.LoadAudioClip (row.FieldList [4].ToString (), false, true, true);
			if (clip != null) {
				BackSoundMgr_bw.Instance.SoundRes.PlayOneShot (clip);
			}
		}
	}
}
