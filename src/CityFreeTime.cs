/*
 * Sets up one row of the city UI: it picks localized texts for a label and a button according to a
 * building type, then sends the button to the matching screen. FreeInit takes a type, chooses text
 * ids, checks the main city's building list for unlock state where needed, and stores a dispatch
 * code in _Tag. That code is sometimes remapped, for example 21 to 121, or 7 to 31. GotoClick
 * later switches on _Tag to open a panel, start quest guidance, or offer item 195 through
 * ConfirmTeleport. Update acts only for code 122, where it rewrites the label every frame with a
 * countdown.
 */
using System.Collections.Generic;
using UnityEngine;

public class CityFreeTime : MonoBehaviour
{
    public UILabel _BuildingText;
    public UILabel _BtnLab;
    /// <summary>
    /// Dispatch code read by GotoClick and Update. At 0 (before FreeInit) a click does nothing and
    /// Update writes nothing.
    /// </summary>
    private int _Tag = 0;
    /// <summary>
    /// Seconds left in the free period for type 22, computed once in FreeInit. Update shows a live
    /// countdown but never changes this value, so GotoClick decides with the figure from init time.
    /// </summary>
    float StratTime = 0;
    /// <summary>
    /// Becomes false once the building checked for type 2 or 9 is found unlocked. GotoClick's
    /// branches for codes 2 and 6 need it to be false.
    /// </summary>
    bool noLock = true;
    public UIButton BtnSpeed;
    private Color BuildingLabColor = Color.white;
    /// <summary>
    /// Building type searched by GotoClick's code-10 branch. Type 10 sets it to 2.
    /// </summary>
    private int _Queue2City = 0;
    public void FreeInit(int type = 0)
    {
        // Light blue (123, 207, 255), the same shade as the [7BCFFF] tag that Update writes. Every
        // init resets the colour because type 22 may have set it to white.
        BuildingLabColor = new Color((float)123 / 255, (float)207 / 255, 1f, 1f);
        _BuildingText.color = BuildingLabColor;
        _Tag = type;
        // The button starts visible, and the locked branches below hide it again, so a reused row
        // does not keep an older hidden state.
        BtnSpeed.gameObject.SetActive(true);

        if (type == 2)
        {
            // Only type 2 checks for a missing city manager. Returning here also skips the shared
            // label layout at the end of the method.
            if (Game.CityMgr == null)
            {
                return;
            }
            noLock = true;
            //判断科技研究自动开启 6020 已经开启
            foreach (var building in Game.CityMgr.MainCityInfo.building_info)
            {
                // Unlock is compared as an int against 1, and the first unlocked type-6 building
                // is enough.
                if (building.type == 6 && (int)building.unlock == 1)
                {
                    noLock = false;
                    break;
                }
            }
            // noLock is reset to true before each scan, so an earlier init on this component does
            // not carry its result over.
            if (!noLock)
            {
                _BuildingText.text = ExlDataMgr.GetText(6020);
                AddAutoTextText(_BuildingText, 6020);
                _BtnLab.text = ExlDataMgr.GetText(6021);
            }
            else
            {
                _BuildingText.text = ExlDataMgr.GetText(6001);
                AddAutoTextText(_BuildingText, 6001);
                BtnSpeed.gameObject.SetActive(false);
            }
        }
        //补给中心
        if (type == 3)
        {
            _BuildingText.text = ExlDataMgr.GetText(6022);
            AddAutoTextText(_BuildingText, 6022);
            _BtnLab.text = ExlDataMgr.GetText(6023);
        }
        //Vip总部
        if (type == 5)
        {
            _BuildingText.text = ExlDataMgr.GetText(6024);
            AddAutoTextText(_BuildingText, 6024);
            _BtnLab.text = ExlDataMgr.GetText(6023);
        }
        //联盟中心
        if (type == 4)
        {
            _BuildingText.text = ExlDataMgr.GetText(6026);
            AddAutoTextText(_BuildingText, 6026);
            _BtnLab.text = ExlDataMgr.GetText(6023);
        }
        //飞机工厂
        if (type == 9)
        {
            noLock = true;
            foreach (var building in Game.CityMgr.MainCityInfo.building_info)
            {
                if (building.type == 9 && (int)building.unlock == 1)
                {
                    noLock = false;
                    break;
                }
            }
            if (!noLock)
            {
                _BuildingText.text = ExlDataMgr.GetText(6015);
                AddAutoTextText(_BuildingText, 6015);
                _BtnLab.text = ExlDataMgr.GetText(6016);
            }
            else
            {
                _BuildingText.text = ExlDataMgr.GetText(6014);
                AddAutoTextText(_BuildingText, 6014);
                BtnSpeed.gameObject.SetActive(false);
            }
        }
        //船坞
        if (type == 10)
        {
            _BuildingText.text = ExlDataMgr.GetText(6017);
            AddAutoTextText(_BuildingText, 6017);
            _BtnLab.text = ExlDataMgr.GetText(6018);
            // _Tag stays 10, so GotoClick looks for a building of type 2 rather than 10.
            _Queue2City = 2;
        }
        if (type == 7)
        {
            // If an unlocked type-31 building exists, _Tag is remapped to 31 so GotoClick opens
            // that shipyard. If none is found, _Tag stays 7, which no GotoClick branch handles,
            // and the button is hidden.
            bool noShip = true;
            foreach (var building in Game.CityMgr.MainCityInfo.building_info)
            {
                if (building.type == 31 && (int)building.unlock == 1)
                {
                    noShip = false;
                    _Tag = 31;
                    break;
                }
            }
            if (!noShip)
            {
                _BuildingText.text = ExlDataMgr.GetText(6006);
                AddAutoTextText(_BuildingText, 6006);
                _BtnLab.text = ExlDataMgr.GetText(6007);
            }
            else
            {
                _BuildingText.text = ExlDataMgr.GetText(6005);
                AddAutoTextText(_BuildingText, 6005);
                BtnSpeed.gameObject.SetActive(false);
            }
        }
        // Same pattern as type 7, for building type 32.
        if (type == 11)
        {
            bool noShip = true;
            foreach (var building in Game.CityMgr.MainCityInfo.building_info)
            {
                if (building.type == 32 && (int)building.unlock == 1)
                {
                    noShip = false;
                    _Tag = 32;
                    break;
                }
            }
            if (!noShip)
            {
                _BuildingText.text = ExlDataMgr.GetText(6009);
                AddAutoTextText(_BuildingText, 6009);
                _BtnLab.text = ExlDataMgr.GetText(6010);
            }
            else
            {
                _BuildingText.text = ExlDataMgr.GetText(6008);
                AddAutoTextText(_BuildingText, 6008);
                BtnSpeed.gameObject.SetActive(false);
            }
        }
        // Same pattern as type 7, for building type 33.
        if (type == 12)
        {
            bool noShip = true;
            foreach (var building in Game.CityMgr.MainCityInfo.building_info)
            {
                if (building.type == 33 && (int)building.unlock == 1)
                {
                    noShip = false;
                    _Tag = 33;
                    break;
                }
            }
            if (!noShip)
            {
                _BuildingText.text = ExlDataMgr.GetText(6012);
                AddAutoTextText(_BuildingText, 6012);
                _BtnLab.text = ExlDataMgr.GetText(6013);
            }
            else
            {
                _BuildingText.text = ExlDataMgr.GetText(6011);
                AddAutoTextText(_BuildingText, 6011);
                BtnSpeed.gameObject.SetActive(false);
            }
        }
        if (type == 21)
        {
            // Type 21 always uses code 121, which makes the button start recommended-quest
            // guidance.
            _Tag = 121;
            _BtnLab.text = ExlDataMgr.GetText(6002);
            _BuildingText.text = ExlDataMgr.GetText(6000);
            AddAutoTextText(_BuildingText, 6000);
        }
        if (type == 22)
        {
            // Server time comes in milliseconds and is divided by 1000 to compare with freenscount
            // in seconds. Example: freenscount 1000 and server time 940000 ms give StratTime 60,
            // so the countdown branch runs. At 1000000 ms or later the result is 0 or less, and
            // the expired texts are used.
            StratTime = QueueTimeUI.Instance.freenscount - Game.GetServerTimeMs() / 1000L;
            if (StratTime > 0)
            {
                _BtnLab.text = ExlDataMgr.GetText(6002);
                // White here because Update puts the colour into the text itself as an inline
                // [7BCFFF] tag.
                _BuildingText.color = Color.white;
            }
            else
            {
                _BuildingText.text = ExlDataMgr.GetText(6001);
                AddAutoTextText(_BuildingText, 6001);
                _BtnLab.text = ExlDataMgr.GetText(6003);
            }
            _Tag = 122;
        }
        // Layout shared by every type: the label is shifted left by 50 and given width 290, and
        // ShrinkContent shrinks long localized strings to fit.
        _BuildingText.transform.localPosition = new Vector3((float)(-50), 0f);
        _BuildingText.width = 290;
        _BuildingText.overflowMethod = UILabel.Overflow.ShrinkContent;
    }

    /// <summary>
    /// Reuses the label's AutoText or adds one, then points it at the text id. Repeated FreeInit
    /// calls on the same row therefore update one component instead of adding more.
    /// </summary>
    private void AddAutoTextText(UILabel label, int id)
    {
        var autoText = label.GetComponent<AutoText>();
        if (autoText == null)
            autoText = label.gameObject.AddComponent<AutoText>();
        autoText.index = id;
    }

    /// <summary>
    /// Acts on the code FreeInit stored. The branches are separate ifs but each tests a different
    /// _Tag value, so one click reaches at most one of them.
    /// </summary>
    public void GotoClick()
    {
        if (_Tag == 0)
            return;
        if (_Tag == 3)
        {
            var questUIGameObject = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Quest/QuestMainPanel");
            if (questUIGameObject == null) return;
            questUIGameObject.GetComponent<QuestMainUIMgr>().OnDailyQuestBtnClick();
        }
        if (_Tag == 5)
        {
            // With VIP active, the quest panel opens on its VIP tab; otherwise the VIP quests
            // window opens instead.
            if (Game.VIPMgr.GetifActive())
            {
                var questUIGameObject = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Quest/QuestMainPanel");
                if (questUIGameObject == null) return;
                questUIGameObject.GetComponent<QuestMainUIMgr>().OnVIPQuestBtnClick();
            }
            else
            {
                WorldUIMain.Instance.OpenUIWindow("Prefabs/VIP/VIPQuests");
            }
        }
        if (_Tag == 4)
        {
            if (Game.AlliancesMgr.AllianceState)
            {
                var questUIGameObject = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Quest/QuestMainPanel");
                if (questUIGameObject == null) return;
                questUIGameObject.GetComponent<QuestMainUIMgr>().OnAllianceQuestBtnClick();
            }
            else if (!Game.AlliancesMgr.AllianceState)
            {
                // Outside an alliance, a join prompt prefab is loaded and parented under the city
                // UI instead of opening the quest panel.
                GameObject SpringPrefabs = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinTipUI", false);
                GameObject go = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, SpringPrefabs);
            }
        }
        if (_Tag == 2&&!noLock)
        {
            // Opens the lab panel for a type-6 building from the city list. Nothing opens if no
            // such building exists.
            foreach (var building in Game.CityMgr.MainCityInfo.building_info)
            {
                if (building.type == 6)
                {
                    GameObject go  = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/LabImproved/LabImprovedUI");
                    if (go == null) return;
                    go.GetComponent<StrengthenAcademyUI>().Init(building);
                }
            }
        }
        if (_Tag  == 6 && !noLock)
        {
            foreach (var building in Game.CityMgr.MainCityInfo.building_info)
            {
                if (building.type == _Tag)
                {
                    GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/LabImproved/LabImprovedUI");
                    if (go == null) return;
                    go.GetComponent<StrengthenAcademyUI>().Init(building);
                }
            }
        }

        if (_Tag == 10)
        {
            foreach (var building in Game.CityMgr.MainCityInfo.building_info)
            {
                // Matches on _Queue2City (2), then opens the dock panel and switches it to repair.
                if (building.type == _Queue2City)
                {
                    GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Dock/DockUI");
                    if (go == null) return;
                    go.GetComponent<DockUI>().Init(building);
                    go.GetComponent<DockUI>().OpenRepair();
                }
            }
        }
        if (_Tag == 9)
        {
            foreach (var building in Game.CityMgr.MainCityInfo.building_info)
            {
                if (building.type == _Tag)
                {
                    // Opens the factory panel for the type-9 building and jumps to its air chip
                    // view.
                    GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Factory/FactoryUI");
                    if (go == null) return;
                    go.GetComponent<AirPlaneUI>().Init(building);
                    go.GetComponent<AirPlaneUI>().GoToAirChip();
                }
            }
        }
        // Here _Tag holds the building type itself (31, 32 or 33), so each branch finds the
        // building it was remapped from and opens that shipyard prefab.
        if (_Tag == 31)
        {
            foreach (var building in Game.CityMgr.MainCityInfo.building_info)
            {
                if (building.type == _Tag)
                {
                    GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Shipyard/BBShipyardUI");
                    if (go == null) return;
                    go.GetComponent<ShipFactoryUI>().Init(building);
                    return;
                }
            }
        }
        if (_Tag == 32)
        {
            foreach (var building in Game.CityMgr.MainCityInfo.building_info)
            {
                if (building.type == _Tag)
                {
                    GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Shipyard/CCShipyardUI");
                    if (go == null) return;
                    go.GetComponent<ShipFactoryUI>().Init(building);
                }
            }
        }
        if (_Tag == 33)
        {
            foreach (var building in Game.CityMgr.MainCityInfo.building_info)
            {
                if (building.type == _Tag)
                {
                    GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Shipyard/DDShipyardUI");
                    if (go == null) return;
                    go.GetComponent<ShipFactoryUI>().Init(building);
                }
            }
        }
        if (_Tag == 121)
        {
            // Closes the current panel with its effect before guiding. A quest id of 0 or less
            // means there is no recommendation, and message -127003 is pushed instead.
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
            int questId = Game.QuestMgr.GetBuildingRecommonedQuestId();
            if (questId > 0)
            {
                AjustQuest.Instance.Guide(questId);
            }
            else
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127003);
            }
        }

        if (_Tag == 122)
        {
            // Uses StratTime from init: while the free period was still running, the button acts
            // like code 121; otherwise it offers item 195.
            if (StratTime > 0)
            {
                WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
                int questId = Game.QuestMgr.GetBuildingRecommonedQuestId();
                if (questId > 0)
                {
                    AjustQuest.Instance.Guide(questId);
                }
                else
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-127003);
                }
            }
            else
            {
                var objItemSingle = WorldUIMain.Instance.OpenUIWindow("Prefabs/Items/ItemSingle");
                if (objItemSingle == null) return;
                var comItemSingle = objItemSingle.GetComponent<ItemSingle>();
                // ConfirmTeleport is the confirm callback.
                comItemSingle.InitItemSingle(195, ConfirmTeleport, null, "Use Item");
            }
        }
    }

    /// <summary>
    /// Sends a plain use request if item 195 is among the special items, otherwise a combined
    /// buy-and-use request. Either way a loading indicator opens first, and window 0 is closed
    /// afterwards.
    /// </summary>
    void ConfirmTeleport(object data)
    {
        List<net_pb.PBItem> _itemlist = new List<net_pb.PBItem>();
        _itemlist = Game.ItemsMgr.SpecialItem;
        bool hasitem = false;
        // Any entry with id 195 counts, and its quantity is not checked.
        for (int i = 0; i < _itemlist.Count; i++)
        {
            if (_itemlist[i].item_id == 195)
            {
                hasitem = true;
            }
        }
        if (hasitem == false)
        {
            LittleLoading.Open(10);
            GameSendMsg.C2SItemBuyAndUse(195, 1);
        }
        else
        {
            LittleLoading.Open(10);
            GameSendMsg.C2SItemUSe(195, 1);
        }
        WorldUIMain.Instance.CloseUIWindow(0);
    }

    void Update()
    {
        if (_Tag == 122)
        {
            if (StratTime > 0)
            {
                // Builds the text as a coloured prefix plus the time left: freenscount minus
                // current server seconds minus this frame's deltaTime, cut to an int and formatted
                // as days, hours, minutes and seconds.
                _BuildingText.text = "[7BCFFF]" + ExlDataMgr.GetText(6004) + @" [-]" + ((int)(QueueTimeUI.Instance.freenscount - Game.GetServerTimeMs() / 1000L - RealTime.deltaTime)).ToDayHourMinuteSecondString();
            }
        }
    }
}
