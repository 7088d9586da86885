/*
 * Drives the name and level labels and the single state button shown over one city building. A
 * caller fills the labels through Init and configures the button separately through
 * InitBuildingState. InitBuildingState records the building and ground ids that OnClickStateBtn
 * later reads to decide what a tap does. For building id 9, SetAircraftFactoryBtn picks one of
 * several icons and stores the choice in AirBtnState, so a tap acts on the same case the icon
 * showed. Alliance join and leave events re-run InitAlliance, which only changes text when the
 * last Init marked this label as the alliance building.
 */
using UnityEngine;
using net;
using net_pb;
using transform_h;

public class CityBuildingText: MonoBehaviour
{
    public UILabel NameText;
    public UILabel LvText;
    public GameObject UpgradeFlag;
    /// <summary>
    /// Shared by every building id: InitBuildingState shows or hides it and restyles its icon,
    /// collider and trigger per id, and OnClickStateBtn is its tap handler.
    /// </summary>
    public GameObject BuildingStateBtn;
    public UISprite BuildingStateIcon;
    public UISprite BuildingStateIconBg;

    /// <summary>
    /// Set only by Init case 14 and cleared at the start of every Init, so alliance events change
    /// text only while this label shows that building.
    /// </summary>
    bool isAlliance = false;
    /// <summary>
    /// Building id from the last InitBuildingState call; OnClickStateBtn branches on it, and
    /// PlayGetResSound uses it as the table row id.
    /// </summary>
    int curBuildingId;

    /// <summary>
    /// 0 hides the button, 1 to 4 are the cases chosen in SetAircraftFactoryBtn; OnClickStateBtn
    /// reads 1 and 2 to pick its action.
    /// </summary>
    int AirBtnState = 0;
    /// <summary>
    /// Stays -1 until InitBuildingState runs; it is the id sent with C2S_DELIVER_RESOURCE.
    /// </summary>
    int curGroundID = -1;

    /// <summary>
    /// Subscribes to the game's alliance events; OnDestroy removes the same handlers so the
    /// singleton does not keep calling into a destroyed label.
    /// </summary>
    void Awake()
    {
        Singleton<Game>.Instance.AllianceJoinOrCreate += Refresh;
        Singleton<Game>.Instance.AllianceLeave += Refresh;
    }

    private void OnDestroy()
    {
        Singleton<Game>.Instance.AllianceJoinOrCreate -= Refresh;
        Singleton<Game>.Instance.AllianceLeave -= Refresh;
    }

    /// <summary>
    /// Event target for both alliance events; InitAlliance ignores it unless isAlliance is set.
    /// </summary>
    void Refresh()
    {
        InitAlliance();
    }
    /// <summary>
    /// name is a building id used as a switch key, not display text. isLock 0 takes the locked
    /// styling in both the empty and the filled paths.
    /// </summary>
    public void Init(int name, int lv, int isLock, bool isEmpty = false)
    {
        // Reset first so a label reused for another building stops reacting to alliance events;
        // case 14 sets it again.
        isAlliance = false;
        // The button is hidden on every Init; only InitBuildingState or SetAircraftFactoryBtn
        // turns it back on.
        BuildingStateBtn.SetActive(false);
        if (isEmpty)
        {
            // Empty slot: only the level label carries text, gold when isLock is 0 and blue
            // otherwise. LvText's active state is left as it was.
            if (isLock == 0)
            {
                LvText.text = ExlDataMgr.GetText(4830);
                // Components are divided as floats, so 255/255f is 1 and 215/255f is about 0.84.
                // Integer division would give 0 for every channel below 255.
                LvText.color = new Color(255/255f, 215/255f, 76/255f);
                NameText.gameObject.SetActive(false);
            }
            else
            {
                LvText.text = ExlDataMgr.GetText(4837);
                LvText.color = new Color(94 / 255f, 204 / 255f, 1);
                NameText.gameObject.SetActive(false);
            }
        }
        else
        {
            NameText.gameObject.SetActive(false);
            LvText.gameObject.SetActive(true);
            // Ids with no case here, such as 5 or 8, leave NameText hidden and LvText shown with
            // whatever text it held before.
            switch (name)
            {
                case 1:
                    InitCommon(ExlDataMgr.GetText(4814), lv, isLock);
                    break;
                case 2:
                    InitCommon(ExlDataMgr.GetText(4815), lv, isLock);
                    break;
                case 3:
                    InitCommon(ExlDataMgr.GetText(4816), lv, isLock);
                    break;
                case 4:
                    InitCommon(ExlDataMgr.GetText(4817), lv, isLock);
                    break;
                case 6:
                    InitCommon(ExlDataMgr.GetText(4818), lv, isLock);
                    break;
                case 7:
                    InitCommon(ExlDataMgr.GetText(4819), lv, isLock);
                    break;
                case 9:
                    InitCommon(ExlDataMgr.GetText(4820), lv, isLock);
                    break;
                case 10:
                    InitCommon(ExlDataMgr.GetText(4821), lv, isLock);
                    break;
                case 11:
                    InitCommon(ExlDataMgr.GetText(4822), lv, isLock);
                    break;
                case 12:
                    InitCommon(ExlDataMgr.GetText(4823), lv, isLock);
                    break;
                case 31:
                    InitCommon(ExlDataMgr.GetText(4824), lv, isLock);
                    break;
                case 32:
                    InitCommon(ExlDataMgr.GetText(4825), lv, isLock);
                    break;
                case 33:
                    InitCommon(ExlDataMgr.GetText(4826), lv, isLock);
                    break;
                case 13:
                    // Both strings are empty, so the activity labels come up blank until
                    // InitActivityTime is called again with real values.
                    InitActivityTime(13, string.Empty, string.Empty);
                    break;
                case 14:
                    isAlliance = true;
                    InitAlliance();
                    break;
                case 15:
                    // Starts the timer label at "00:00"; later values come through InitGiftTime
                    // with type 15.
                    InitGiftTime(15, "00:00");
                    break;
                case 16:
                    InitName(ExlDataMgr.GetText(4831));
                    break;
                case 34:
                    InitName(ExlDataMgr.GetText(8000));
                    break;
                case 35:
                    InitName(string.Empty);
                    break;
            }
        }
    }

    /// <summary>
    /// Builds the label pair for a building with a level. islock 0 hides the level and grays the
    /// name; otherwise the level is shown.
    /// </summary>
    public void InitCommon(string name, int lv, int islock)
    {
        if (islock == 0)
        {
            NameText.gameObject.SetActive(false);
            NameText.text = name;
            NameText.color = new Color(174 / 255f, 174 / 255f, 174 / 255f);
            LvText.gameObject.SetActive(false);
        }
        else
        {
            NameText.gameObject.SetActive(false);

            NameText.color = new Color(255 / 255f, 215 / 255f, 76 / 255f);
            NameText.text = name;
            LvText.gameObject.SetActive(true);
            // Appends the level number to text entry 2000173 by string concatenation, for example
            // lv 5 gives that text followed by "5".
            LvText.text = ExlDataMgr.GetText(2000173) + lv;
        }
    }

    /// <summary>
    /// Does nothing unless nametype is 15, so callers must pass the same id Init used.
    /// </summary>
    public void InitGiftTime(int nametype, string time)
    {
        if (nametype == 15)
        {
            LvText.gameObject.SetActive(false);
            NameText.gameObject.SetActive(true);
            NameText.text = time;
        }
    }

    /// <summary>
    /// Picks text entry 4828 or 4829 from the alliance manager's current AllianceState, so it must
    /// be re-run whenever that state changes; the alliance events do this through Refresh.
    /// </summary>
    public void InitAlliance()
    {
        
        if (isAlliance)
        {
            LvText.gameObject.SetActive(false);
            NameText.gameObject.SetActive(false);
            if (!Game.AlliancesMgr.AllianceState)
            {
                NameText.text = ExlDataMgr.GetText(4828);
            }
            else
            {
                NameText.text = ExlDataMgr.GetText(4829);
            }
        }
    }

    /// <summary>
    /// Only nametype 13 has an effect; it shows both labels in fixed colors and scales the level
    /// label to 0.2 on every axis.
    /// </summary>
    public void InitActivityTime(int nametype, string activityName, string time)
    {

        if (nametype == 13)
        {
            LvText.gameObject.SetActive(true);
            NameText.gameObject.SetActive(true);
            NameText.text = activityName;
            NameText.color = new Color(87 / 255f, 242 / 255f, 173 / 255f);
            LvText.text = time;
            LvText.color = Color.white;
            LvText.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            
        }
    }

    /// <summary>
    /// Stores the text but leaves both labels hidden.
    /// </summary>
    private void InitName(string name)
    {
        NameText.gameObject.SetActive(false);
        NameText.text = name;
        LvText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Guarded because UpgradeFlag may be unassigned on some prefabs; GoldBuyCvInterface uses it
    /// without this check.
    /// </summary>
    public void InitUpgrede(bool isActive)
    {
        if (UpgradeFlag != null)
        {
            UpgradeFlag.gameObject.SetActive(isActive);
        }
    }


    /// <summary>
    /// Must run before any tap, since it stores the ids OnClickStateBtn and PlayGetResSound use.
    /// isActive is applied first, then the per-id branch restyles the button.
    /// </summary>
    public void InitBuildingState(bool isActive, int buildingId, int groundID)
    {
        curBuildingId = buildingId;
        curGroundID = groundID;
        if (BuildingStateBtn != null)
        {
            BuildingStateBtn.SetActive(isActive);
        }
        if (buildingId == 6)//研究所
        {
            var height = BuildingStateIcon.height = BuildingStateIcon.width = 45;
            BuildingStateIconBg.spriteName = "TY-tubiankuang_daisanjiao";
            BuildingStateIcon.spriteName = "DL-yanjiu_01";
        }
        else if (buildingId == 2)//维修厂
        {
            var height = BuildingStateIcon.height = BuildingStateIcon.width = 45;
            BuildingStateIconBg.spriteName = "TY-tubiankuang_daisanjiaohuang";
            BuildingStateIcon.spriteName = "DL-weixiu_01";
        }
        else if (buildingId == 9)//飞机工厂
        {
            // For id 9, isActive means there is something to act on, and SetAircraftFactoryBtn can
            // override the visibility set above.
            SetAircraftFactoryBtn(isActive);
        }
        else if (buildingId == 31)//战列船坞
        {
            BuildingStateIconBg.spriteName = "TY-tubiankuang_daisanjiaohuang";
            BuildingStateIcon.spriteName = "DL-zhizao_01";
            // Resets the icon to its sprite's native size instead of the fixed 45 used for ids 6
            // and 2.
            BuildingStateIcon.MakePixelPerfect();
        }
        else if (buildingId == 32)//巡航船坞
        {
            BuildingStateIconBg.spriteName = "TY-tubiankuang_daisanjiaohuang";
            BuildingStateIcon.spriteName = "DL-zhizao_01";
            BuildingStateIcon.MakePixelPerfect();
        }
        else if (buildingId == 33)//驱逐船坞
        {
            BuildingStateIconBg.spriteName = "TY-tubiankuang_daisanjiaohuang";
            BuildingStateIcon.spriteName = "DL-zhizao_01";
            BuildingStateIcon.MakePixelPerfect();
        }
        else if (buildingId == 10)//铀矿厂
        {
            BuildingStateIconBg.spriteName = "TY-tubiankuang_daisanjiaohuang";
            BuildingStateIcon.spriteName = "ZY-uranium";
            // Only the collider's y centre moves to -60; x and z are read back and kept. The size
            // becomes 130 by 222, so the tap area is larger than the icon.
            BuildingStateBtn.GetComponent<BoxCollider>().center = new Vector3(
                BuildingStateBtn.GetComponent<BoxCollider>().center.x, -60, BuildingStateBtn.GetComponent<BoxCollider>().center.z);
            BuildingStateBtn.GetComponent<BoxCollider>().size = new Vector3(130, 222, 0);
            // The button reacts on press rather than on the default trigger, so collection starts
            // as soon as the player touches it.
            BuildingStateBtn.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnPress;
        }
        else if (buildingId == 11)//石油厂
        {
            BuildingStateIconBg.spriteName = "TY-tubiankuang_daisanjiaohuang";
            BuildingStateIcon.spriteName = "ZY-oil";
            BuildingStateBtn.GetComponent<BoxCollider>().center = new Vector3(
                BuildingStateBtn.GetComponent<BoxCollider>().center.x, -60, BuildingStateBtn.GetComponent<BoxCollider>().center.z);
            BuildingStateBtn.GetComponent<BoxCollider>().size = new Vector3(130, 222, 0);
            BuildingStateBtn.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnPress;
        }
        else if (buildingId == 12)//电力厂
        {
            BuildingStateIconBg.spriteName = "TY-tubiankuang_daisanjiaohuang";
            BuildingStateIcon.spriteName = "ZY-electric";
            BuildingStateBtn.GetComponent<BoxCollider>().center = new Vector3(
                BuildingStateBtn.GetComponent<BoxCollider>().center.x, -60, BuildingStateBtn.GetComponent<BoxCollider>().center.z);
            BuildingStateBtn.GetComponent<BoxCollider>().size = new Vector3(130, 222, 0);
            BuildingStateBtn.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnPress;
        }
    }

    /// <summary>
    /// Enables or disables only the collider, which blocks taps while leaving the button visible.
    /// </summary>
    public void SetBox(bool IfShow)
    {
        var box = BuildingStateBtn.GetComponent<BoxCollider>();
        if (box != null)
        {
            box.enabled = IfShow;
        }
    }


    /// <summary>
    /// Shows the first matching case in a fixed priority order: opt nonzero gives 1, IfCanMakeAir
    /// gives 2, quality at factory level 6 or above gives 4, IfCanUpAir gives 3, and otherwise the
    /// button is hidden with 0.
    /// </summary>
    void SetAircraftFactoryBtn(bool isHaveAirToGet)
    {
        // A locked factory always hides the button and sets state 0, whatever isHaveAirToGet says.
        if (Game.CityMgr.IfUnlock(BuildingType.AircraftFactory))
        {
            if(!isHaveAirToGet)//没有可以收集的飞机
            {
                if (BuildingStateBtn != null)
                {
                    BuildingStateBtn.SetActive(false);
                }
                AirBtnState = 0;
                return;
            }
            else if (isHaveAirToGet)
            {
                // Checked first, so while opt is nonzero no make, quality or upgrade icon is
                // shown, even when those checks would pass.
                if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt != 0)//休整
                {
                    BuildingStateIconBg.spriteName = "TY-tubiankuang_daisanjiaolv";
                    BuildingStateIcon.spriteName = "DL-zhencha_01";
                    BuildingStateIcon.width = 44;
                    BuildingStateIcon.height = 38;
                    if (BuildingStateBtn != null)
                    {
                        BuildingStateBtn.SetActive(true);
                    }
                    AirBtnState = 1;
                }
                else if (Game.AirPlaneMgr.IfCanMakeAir())//制造
                {
                    BuildingStateIconBg.spriteName = "TY-tubiankuang_daisanjiaohuang";
                    BuildingStateIcon.spriteName = "DL-zhizao_01";
                    BuildingStateIcon.width = 44;
                    BuildingStateIcon.height = 38;
                    if (BuildingStateBtn != null)
                    {
                        BuildingStateBtn.SetActive(true);
                    }
                    AirBtnState = 2;
                }
                else if (Game.AirPlaneMgr.IfCanQualityAir() && Game.CityMgr.BuildLevel(BuildingType.AircraftFactory) >= 6)
                {
                    BuildingStateIconBg.spriteName = "TY-tubiankuang_daisanjiao";
                    BuildingStateIcon.spriteName = "DL-shengpinzhi_01";
                    BuildingStateIcon.width = 45;
                    BuildingStateIcon.height = 42;
                    if (BuildingStateBtn != null)
                    {
                        BuildingStateBtn.SetActive(true);
                    }
                    AirBtnState = 4;
                }
                else if (Game.AirPlaneMgr.IfCanUpAir())//升级
                {
                    var height = BuildingStateIcon.height = BuildingStateIcon.width = 45;
                    BuildingStateIconBg.spriteName = "TY-tubiankuang_daisanjiao";
                    BuildingStateIcon.spriteName = "DL-shengji_01";
                    BuildingStateIcon.width = 48;
                    BuildingStateIcon.height = 42;
                    if (BuildingStateBtn != null)
                    {
                        BuildingStateBtn.SetActive(true);
                    }
                    AirBtnState = 3;
                }
                else
                {
                    if (BuildingStateBtn != null)
                    {
                        BuildingStateBtn.SetActive(false);
                    }
                    AirBtnState = 0;
                }
            }
        }
        else
        {
            if (BuildingStateBtn != null)
            {
                BuildingStateBtn.SetActive(false);
            }
            AirBtnState = 0;
        }
    }

    /// <summary>
    /// Acts on the ids stored by InitBuildingState. Panel buildings scan building_info for entries
    /// of the same type, and locked entries push a message code instead of opening a panel.
    /// </summary>
    public void OnClickStateBtn()
    {
        // Returns without doing anything when CityMainBackgroupMgr reports true.
        if (CityMainBackgroupMgr.Instance.JudgeIfContainBudingID()) return;

        if (curBuildingId == 2)//维修厂
        {
            // Every entry of type 2 is handled; if several match, each one pushes a message or
            // opens the panel in turn.
            foreach (var building in Game.CityMgr.MainCityInfo.building_info)
            {
                if (building.type == 2)
                {
                    if(building.unlock == 0)
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage(-120012);
                    }
                    else
                    {
                        GameObject obj = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Dock/DockUI", 0);
                        // A null panel returns from the whole method, so later matching entries
                        // are skipped too.
                        if (obj == null)
                            return;

                        obj.GetComponent<DockUI>().Init(building);
                        obj.GetComponent<DockUI>().OpenRepair();
                    }
                }
            }
        }
        else if (curBuildingId == 6)//研究所
        {
            foreach (var building in Game.CityMgr.MainCityInfo.building_info)
            {
                if (building.type == 6)
                {
                    if (building.unlock == 0)
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage(-120013);
                    }
                    else
                    {
                        GameObject obj = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/LabImproved/LabImprovedUI", 0);
                        if (obj == null)
                            return;
                        obj.GetComponent<StrengthenAcademyUI>().Init(building);
                    }
                }
            }
        }
        else if (curBuildingId == 9)//飞机工厂
        {
            
            // State 1 sends C2SGetPlane at once, skipping the building lookup and lock check.
            // Every other state opens the factory panel.
            if (AirBtnState == 1)//休整结束
            {
                GameSendMsg.C2SGetPlane();
            }
            else
            {
                foreach (var building in Game.CityMgr.MainCityInfo.building_info)
                {
                    if (building.type == 9)
                    {
                        if (building.unlock == 0)
                        {
                            Singleton<MessageTotalMgr>.Instance.PushMessage(-127005);
                        }
                        else
                        {
                            GameObject obj = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Factory/FactoryUI", 0);
                            if (obj == null)
                                return;

                            obj.GetComponent<AirPlaneUI>().Init(building);
                            // Only state 2 goes straight to the chip panel; states 0, 3 and 4 open
                            // the factory panel on its default view.
                            if (AirBtnState == 2)//制作
                            {
                                obj.GetComponent<AirPlaneUI>().OpenChipPanel();
                            }

                        }
                    }
                }
            }
        }
        else if (curBuildingId == 32)//巡航船坞
        {
            foreach (var building in Game.CityMgr.MainCityInfo.building_info)
            {
                if (building.type == 32)
                {
                    if (building.unlock == 0)
                    {
                        // Ids 31, 32 and 33 share message code -20012, passing the building id and
                        // two fixed numbers; only the panel prefab path differs.
                        Singleton<MessageTotalMgr>.Instance.PushMessage(-20012, false, curBuildingId, 1, 3);
                    }
                    else
                    {
                        GameObject obj = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Shipyard/CCShipyardUI", 0);
                        if (obj == null)
                            return;
                        obj.GetComponent<ShipFactoryUI>().Init(building);
                    }
                }
            }
        }
        else if (curBuildingId == 33)//驱逐船坞
        {
            foreach (var building in Game.CityMgr.MainCityInfo.building_info)
            {
                if (building.type == 33)
                {
                    if (building.unlock == 0)
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage(-20012, false, curBuildingId, 1, 3);
                    }
                    else
                    {
                        GameObject obj = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Shipyard/DDShipyardUI", 0);
                        if (obj == null)
                            return;
                        obj.GetComponent<ShipFactoryUI>().Init(building);
                    }
                }
            }
        }
        else if (curBuildingId == 31)//战列船坞
        {
            foreach (var building in Game.CityMgr.MainCityInfo.building_info)
            {
                if (building.type == 31)
                {
                    if (building.unlock == 0)
                    {
                       Singleton<MessageTotalMgr>.Instance.PushMessage(-20012, false, curBuildingId, 1, 3);
                    }
                    else
                    {
                        GameObject obj = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Shipyard/BBShipyardUI", 0);
                        if (obj == null)
                            return;
                        obj.GetComponent<ShipFactoryUI>().Init(building);
                    }
                }
            }
        }
        else if (curBuildingId == 10)//铀矿厂
        {
            // Hides the button before the request goes out, so repeated taps cannot send more
            // requests from it.
            setResBtn();
            // Expects the parent object to carry a CityBuildingMgr; it resets that manager's info
            // timer.
            gameObject.transform.parent.GetComponent<CityBuildingMgr>().reSetInfoTime();
            PlayGetResSound();
            // Sends the ground id rather than the building id, so a building without
            // InitBuildingState would send -1.
            GameSendMsg.C2S_DELIVER_RESOURCE(curGroundID);
        }
        else if (curBuildingId == 11)//石油厂
        {
            setResBtn();
            gameObject.transform.parent.GetComponent<CityBuildingMgr>().reSetInfoTime();
            PlayGetResSound();
            GameSendMsg.C2S_DELIVER_RESOURCE(curGroundID);
        }
        else if (curBuildingId == 12)//电力厂
        {
            setResBtn();
            gameObject.transform.parent.GetComponent<CityBuildingMgr>().reSetInfoTime();
            PlayGetResSound();
            GameSendMsg.C2S_DELIVER_RESOURCE(curGroundID);
        }
    }

    /// <summary>
    /// Looks up the row for curBuildingId and plays its music clip once. A missing row or a failed
    /// load plays nothing.
    /// </summary>
    void PlayGetResSound()
    {
        ExlRow rowData = ExlDataMgr.Building.GetRowById((int)curBuildingId);
        if (rowData == null)
            return;
        // The as cast gives null when the field is not a string, and that null name is still
        // passed to LoadAudioClip.
        string soundName = rowData.GetRowField(ExlField_Building.music) as string;
        AudioClip clip = GameAssetCache.LoadAudioClip(soundName, false, true, true);
        if (clip != null)
        {
            BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// Public so other code can hide the button; it is also the first step of a resource tap.
    /// </summary>
    public void setResBtn()
    {
        BuildingStateBtn.SetActive(false);
    }

    /// <summary>
    /// Hides both labels and the upgrade flag, makes sure the icon background is active, and sets
    /// fixed sprites on the icon and its background. BuildingStateBtn's own active state is not
    /// changed.
    /// </summary>
    public void GoldBuyCvInterface()
    {
        if(NameText.gameObject.activeSelf)
        {
            NameText.gameObject.SetActive(false);
        }

        if (LvText.gameObject.activeSelf)
        {
            LvText.gameObject.SetActive(false);
        }

        if (UpgradeFlag.gameObject.activeSelf)
        {
            UpgradeFlag.gameObject.SetActive(false);
        }

        // Only the background object is activated here; the icon keeps its current active state.
        if (!BuildingStateIconBg.gameObject.activeSelf)
        {
            BuildingStateIconBg.gameObject.SetActive(true);   
        }
        BuildingStateIcon.spriteName = "HM-fufeihangmu";
        BuildingStateIconBg.spriteName = "TY-tubiankuang_daisanjiaohuang";
    }
}
