/*
 * Drives a carrier base window with three tabs: a centered, scrollable list of the player's
 * carriers with a detail pane, a research list built from the CVData table, and a building upgrade
 * panel. InitStrongholdUI is the entry point: it stores the building info, builds the carrier list
 * from Game.CVMgr.CVInfoList, then the research entries and the upgrade panel. When the list
 * settles on an entry, InitCVInfo asks that entry for its info, and SetInfoShow copies the chosen
 * carrier into the cur* fields and sets the slider targets that Update animates frame by frame.
 * Game events rebuild the list, refresh research pieces, toggle the dock button and show a success
 * panel. Update also refreshes the HP display once per second while a carrier is healing.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;
using Lang;
using dataconfig;

/// <summary>
/// Of the public fields, only GuideFingerObj is null-checked before use; every other referenced
/// widget must be assigned in the prefab or the first method that touches it throws.
/// </summary>
public class CVBaseUI : MonoBehaviour
{
    public GameObject CVBaseBtn;
    public GameObject CVResearchBtn;
    public GameObject CVUpdateBtn;
    public GameObject CVBasePanel;
    public GameObject CVResearchPanel;
    public GameObject CVUpdatePanel;

    public UIScrollView AcScrollView;
    /// <summary>
    /// Centering component for the carrier list: its onFinished callback runs InitCVInfo, its
    /// centeredObject is compared against Children in GetIndex, and CenterOn is how the arrow
    /// buttons and InitPosition move the list.
    /// </summary>
    public UICenterOnChild CVListParent;
    public GameObject CVResearchListParent;

    public GameObject LeftCVBtn;
    public GameObject RightCVBtn;

    public GameObject CVPanel;
    public GameObject CVInfoPanel;
    public GameObject UpdatePanel;
    public GameObject InfoPanel;

    /// <summary>
    /// The four quality widgets below are tinted by SetLv and reset to white by SetCVNullData
    /// before each new carrier is shown.
    /// </summary>
    public UISprite CVPinZhiDi;
    public CVSortSpColor CVPinZhiDiFun;
    public UISprite CVPinZhiBgXiao1;
    public UISprite CVPinZhiBgXiao2;
    public UILabel CurLvLabel;
    public UILabel CurHpValueLab;
    public UISlider CurHpSlider;
    public UISprite CurHpSliderBgSpr;
    public UIButton CureAddHpBtn;

    /// <summary>
    /// Each of the six stat rows has a value label, a slider that Update eases toward the matching
    /// *Value fraction, and an add label that shows a table boost as "+ n".
    /// </summary>
    public UILabel HealthAttLab;
    public UISlider HealthSlider;
    public UILabel HealthAddAttLab;

    public UILabel DefValueLabel;
    public UISlider DefSlider;
    public UILabel DefAddValueLabel;

    public UILabel SpeedValueLabel;
    public UISlider SpeedSlider;
    public UILabel SpeedAddValueLabel;

    public UILabel ZhiHuiLiValueLab;
    public UISlider ZhiHuiLiSlider;
    public UILabel ZhiHuiLiAddValueLab;

    public UILabel LoadValueLabel;
    public UISlider LoadSlider;
    public UILabel LoadAddValueLabel;

    public UILabel GatherValueLabel;
    public UISlider GatherSlider;
    public UILabel GatherAddValueLabel;


    /// <summary>
    /// Each plane slot has a head texture, a level label, a Null marker and a frame. SetPlaneGrid
    /// fills them, and the deploy buttons read the Null marker's active state to tell whether the
    /// slot is empty.
    /// </summary>
    public UITexture Plane1_Head;
    public UILabel Plane1_Lv;
    public GameObject Plane1_Null;
    public UISprite Plane1_Kuang;

    public UITexture Plane2_Head;
    public UILabel Plane2_Lv;
    public GameObject Plane2_Null;
    public UISprite Plane2_Kuang;

    public UITexture Plane3_Head;
    public UILabel Plane3_Lv;
    public GameObject Plane3_Null;
    public UISprite Plane3_Kuang;

    public UILabel SpecialDetail;

    public UILabel StrengthenBtnLabel;

    public GameObject BaseBottomBtn;
    public GameObject BaseBottomBg;
    public UIButton BottomDockBtn;
    public UILabel BottomDockBtnLabel;
    public UILabel ResearchBottomLab;



    public GameObject CVDesPanel;
    public UITexture CVDesHeadIcon;
    public UILabel CVDesNameLabel;
    public UILabel CVDesLabel;
    public UILabel CVDesLvLabel;
    public UILabel CVDesExpLabel;

    public GameObject SliderEffect;

    public GameObject GuideFingerObj;

    private int curCVInfoId = 0;
    /// <summary>
    /// Starts at -1 so that SetInfoShow does not take its first call as a repeat of the carrier
    /// already on display (unless a carrier's produceId is -1).
    /// </summary>
    private int curCVProduceId = -1;
    private int curCVQuality = 0;
    private int curCVHealth = 0;
    private int curCVLv = 0;
    private long curCVExp = 0;
    private int curCVFormatinoId = 0;
    private int curSellPriceStr = 0;
    private string curCVNameStr = string.Empty;
    /// <summary>
    /// Server state of the shown carrier. SetInfoShow turns auto-heal on for states 0, 1 and 3 and
    /// off for 2, 4 and 5, and Update shows a countdown only for state 3.
    /// </summary>
    private int curCVState = -1;
    private int maxHp = 0;
    /// <summary>
    /// HP value Update last read from tempCVInfo while ticking the heal display.
    /// </summary>
    private int curRecoverHP = 0;
    /// <summary>
    /// Running total of the ZhiHuiLi attribute: SetCVNullData sets it to 0, SetInfoShow adds the
    /// base value, and AddValueByAttId adds any attribute-11 boost. The sum is passed to the deploy
    /// window.
    /// </summary>
    private int curCVTotalZhiHuiLi = 0;
    /// <summary>
    /// Current contents of the three plane slots. SetPlaneGrid replaces them with fresh, empty
    /// PBPlaneInfo objects when a slot is empty, and the deploy buttons pass them on for empty
    /// slots.
    /// </summary>
    private PBPlaneInfo plane1_Info = null;
    private PBPlaneInfo plane2_Info = null;
    private PBPlaneInfo plane3_Info = null;

    private int maxCount = 0;

    private GameObject cvlistPrefab;
    private GameObject cvResearchlistPrefab;
    /// <summary>
    /// Maps a 1-based position in the carrier list to its entry's GameObject. InitCV assigns keys
    /// 1..n in CVInfoList order, and GetIndex, OnClickLeft, OnClickRight and InitPosition look
    /// entries up by these keys.
    /// </summary>
    private Dictionary<int, GameObject> Children = new Dictionary<int, GameObject>();

    /// <summary>
    /// Every CVList that InitCV has initialised, in creation order. UpdateCV walks this list to
    /// push fresh server data into matching entries.
    /// </summary>
    private List<CVList> thisCVInfoList = null;
    private List<CVResearchList> thisCVRList = null;
    /// <summary>
    /// Plane info keyed by grid id. Start seeds ids 1 to 3 so the deploy buttons can index them
    /// directly, and SetPlaneGrid overwrites entries with server data.
    /// </summary>
    private Dictionary<int, PBPlaneInfo> currentPlaneDic = null;
    [HideInInspector]
    public int exchangeCVId = -1;
    /// <summary>
    /// Pool of every CVList instance ever created. GetFreeCVList reuses inactive ones instead of
    /// instantiating new ones.
    /// </summary>
    private List<CVList> totalCVList = new List<CVList>();
    /// <summary>
    /// The carrier most recently passed to SetInfoShow. Update reads its currentHp and needTime on
    /// each auto-heal tick, so it must be set before isInAutoHealth becomes true.
    /// </summary>
    private S2CAirCraftCarrier tempCVInfo = null;
    private bool isInAutoHealth = false;
    /// <summary>
    /// Realtime timestamp of the next auto-heal refresh. Update moves it forward by delayFormatTime
    /// (one second) each time it fires.
    /// </summary>
    private float nextFormatTime;
    private float delayFormatTime = 1f;
    /// <summary>
    /// CVData row of the shown carrier. The boost, description, cure and sell paths read their
    /// fields from it, and it is null when SetInfoShow finds no row for the carrier's infoId.
    /// </summary>
    private ExlRow curCVLine = null;
    private GameObject InfoUIPrefab = null;
    private BuildingUpItemList buildingUpdateMgr;
    /// <summary>
    /// Building info received by InitStrongholdUI. InitUpgrade and SetGuide2 read it, so both must
    /// run after InitStrongholdUI has stored it.
    /// </summary>
    private S2CBuildingInfo BuildInfo = null;
    private GameObject BuildingUpdatePrefab;


    /// <summary>
    /// These five game events are bound only while the window is enabled, and OnDisable releases
    /// each of them. UpdateCV and the list-centering callback are bound in Awake instead, so they
    /// stay bound while the object is disabled.
    /// </summary>
    void OnEnable()
    {

        Game.Instance.CVAddDeleteEvent += CVNumChange;
        Game.Instance.MainCityDataEvt += BuildUpdate;

        Game.Instance.S2CCVPieceUpdateEvent += CVPieceRefreach;
        Game.Instance.S2CGetCVEvent += GetCV;
        Game.Instance.ShowWindowEffect += CancleGuide;
    }

    void OnDisable()
    {

        Game.Instance.CVAddDeleteEvent -= CVNumChange;
        Game.Instance.MainCityDataEvt -= BuildUpdate;

        Game.Instance.S2CCVPieceUpdateEvent -= CVPieceRefreach;
        Game.Instance.S2CGetCVEvent -= GetCV;
        Game.Instance.ShowWindowEffect -= CancleGuide;
    }

    /// <summary>
    /// Loads the list-entry, research-entry, upgrade and info prefabs once, and creates the
    /// collections before anything can fill them. It opens on the base tab and hides the guide
    /// finger until SetGuide2 decides otherwise.
    /// </summary>
    void Awake()
    {
        Game.Instance.S2CCVInfoUpdateEvent += UpdateCV;
        CVListParent.onFinished += InitCVInfo;
        cvlistPrefab = GameAssetCache.LoadPrefab("Prefabs/Base/CVList") as GameObject;
        cvResearchlistPrefab = GameAssetCache.LoadPrefab("Prefabs/Base/CVResearchList") as GameObject;
        BuildingUpdatePrefab = GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList") as GameObject;
        InfoUIPrefab = GameAssetCache.LoadPrefab("Prefabs/InformationUI/InfoUI") as GameObject;
        thisCVRList = new List<CVResearchList>();
        thisCVInfoList = new List<CVList>();
        currentPlaneDic = new Dictionary<int, PBPlaneInfo>();
        OnClickBaseBtn();
        SetGuide(false);
    }

    /// <summary>
    /// Releases the two handlers bound in Awake, so the game singleton holds no reference to this
    /// destroyed component.
    /// </summary>
    void OnDestroy()
    {
        Game.Instance.S2CCVInfoUpdateEvent -= UpdateCV;
        CVListParent.onFinished -= InitCVInfo;
        thisCVInfoList.Clear();
        thisCVRList.Clear();
    }

    /// <summary>
    /// Rebuilds the carrier list in place: it updates the count, deactivates every existing entry
    /// so GetFreeCVList can reuse it, repopulates from CVMgr and closes the loading indicator.
    /// </summary>
    private void ForMationUpdate()
    {
        maxCount = Game.CVMgr.CVInfoList.Count;
        ClearCVList();
        InitCV();
        LittleLoading.Close();
    }

    /// <summary>
    /// Same rebuild as the parameterless overload; the formation message argument is not read.
    /// </summary>
    private void ForMationUpdate(S2CWarShipFormation info)
    {
        maxCount = Game.CVMgr.CVInfoList.Count;
        ClearCVList();
        InitCV();
        LittleLoading.Close();
    }


    /// <summary>
    /// Gives slots 1 to 3 an empty PBPlaneInfo unless a slot already has an entry, so a slot filled
    /// by SetPlaneGrid before Start keeps its data.
    /// </summary>
    void Start()
    {
        plane1_Info = new PBPlaneInfo();
        plane2_Info = new PBPlaneInfo();
        plane3_Info = new PBPlaneInfo();

        if (!currentPlaneDic.ContainsKey(1))
        {
            currentPlaneDic.Add(1, plane1_Info);
        }
        if (!currentPlaneDic.ContainsKey(2))
        {
            currentPlaneDic.Add(2, plane2_Info);
        }
        if (!currentPlaneDic.ContainsKey(3))
        {
            currentPlaneDic.Add(3, plane3_Info);
        }
    }

    /// <summary>
    /// Runs when the list finishes centering. It asks the centered entry for its info, then shows
    /// or hides the arrows from the entry's 1-based position.
    /// </summary>
    private void InitCVInfo()
    {
        if (CVListParent.centeredObject != null)
        {
            CVList cvlist = CVListParent.centeredObject.GetComponent<CVList>();
            if (cvlist != null)
                cvlist.GetInfo();
        }

        // Both arrows are re-enabled first and then hidden selectively. With 3 carriers, position
        // 1 hides Left, position 3 hides Right and position 2 keeps both. If GetIndex finds no
        // match (-100), both stay visible.
        maxCount = Game.CVMgr.CVInfoList.Count;
        LeftCVBtn.SetActive(true);
        RightCVBtn.SetActive(true);

        int index = 0;
        index = GetIndex();
        if (index == 1)
        {
            LeftCVBtn.SetActive(false);
        }
        if (index == maxCount)
        {
            RightCVBtn.SetActive(false);
        }
        // Restarts the slider animation in Update. It only runs once isCanChange has been set by a
        // SetInfoShow.
        isChange = true;
    }

    /// <summary>
    /// Enables the dock (BianDui) button only when the type-2 building reports unlock non-zero. A
    /// locked building also gets a grey label, and a later event re-enables the button with a white
    /// label.
    /// </summary>
    private void BuildUpdate()
    {
        foreach (var item in Game.CityMgr.MainCityInfo.building_info)
        {
            if (item.type == 2)
            {
                if (item.unlock == 0)
                {
                    BottomDockBtn.isEnabled = false;
                    BottomDockBtnLabel.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
                }
                else
                {
                    BottomDockBtn.isEnabled = true;
                    BottomDockBtnLabel.color = new Color(1, 1, 1);
                }
            }
        }
    }

    /// <summary>
    /// Entry point when the window is opened for a building. It must be called once with the
    /// building info, because InitUpgrade and the guide check read BuildInfo, and InitCV adds keys
    /// to Children with Dictionary.Add.
    /// </summary>
    public void InitStrongholdUI(S2CBuildingInfo info)
    {
        BuildInfo = info;

        GameObject Titleobj = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle") as GameObject;
        CommonUITitle title = NGUITools.AddChild(this.gameObject, Titleobj).GetComponent<CommonUITitle>();
        title.Init(info);
        title.InitStrategyId(false);
        BaseBottomBtn.SetActive(true);
        ResearchBottomLab.gameObject.SetActive(false);

        // The dock button state is refreshed before the lists are built. The three tab contents
        // are then built in order: carriers, research, upgrade.
        BuildUpdate();
        InitCV();
        InitCVResearch();
        InitUpgrade();

        SetGuide();
    }

    /// <summary>
    /// Fills the list with one entry per carrier, reusing pooled entries. Children must be empty on
    /// entry, because Dictionary.Add throws on a key that is already present; ClearCVList and
    /// CVNumChange clear it before calling.
    /// </summary>
    private void InitCV()
    {
        int index = 0;
        foreach (S2CAirCraftCarrier cvInfo in Game.CVMgr.CVInfoList)
        {
            index++;
            CVList cvlist = GetFreeCVList();
            cvlist.Init(this, cvInfo);
            cvlist.GetInfo();
            thisCVInfoList.Add(cvlist);
            // The key is the carrier's 1-based position: the first carrier in CVInfoList gets key
            // 1, the second key 2, and so on.
            Children.Add(index, cvlist.gameObject);
        }

        // The scroll view reposition is deferred while the table repositions at once. CVPanel is
        // then deactivated and reactivated so its components receive OnDisable and OnEnable and
        // re-evaluate their layout.
        CVPanel.GetComponent<UIScrollView>().RepositionLate();
        CVListParent.gameObject.GetComponent<UITable>().Reposition();
        CVPanel.SetActive(false);
        CVPanel.SetActive(true);
        CVInfoPanel.GetComponent<UIScrollView>().RepositionLate();

        // Centering on key 1 is delayed by 0.75 seconds, after the deferred repositions have had
        // time to run.
        Invoke("InitPosition", 0.75f);
    }

    /// <summary>
    /// Returns a CVList ready to be initialised: the first inactive pooled entry (reactivated), or
    /// else a new instance under CVListParent that is added to the pool.
    /// </summary>
    private CVList GetFreeCVList()
    {
        foreach (CVList list in totalCVList)
        {
            // Pooled entries whose objects have been destroyed compare equal to null under Unity's
            // equality and are skipped.
            if (list != null)
            {
                if (!list.gameObject.activeSelf)
                {
                    list.gameObject.SetActive(true);
                    return list;
                }
            }
        }
        // The prefab is reloaded if the reference loaded in Awake has become null.
        if (cvlistPrefab == null)
        {
            cvlistPrefab = GameAssetCache.LoadPrefab("Prefabs/Base/CVList") as GameObject;
        }
        GameObject obj = NGUITools.AddChild(CVListParent.gameObject, cvlistPrefab);
        if (obj == null)
        {
            Debug.LogError("Load CV List is null...");
        }
        obj.name = "CVList";
        CVList list1 = obj.GetComponent<CVList>();
        totalCVList.Add(list1);
        return list1;
    }

    /// <summary>
    /// The info argument is not used. Every carrier in CVMgr is matched by produceId against every
    /// created entry, so all entries refresh, not only the one that changed.
    /// </summary>
    private void UpdateCV(S2CAirCraftCarrier info)
    {
        LittleLoading.Close();
        // Nothing is refreshed before the list has been built, apart from closing the loading
        // indicator.
        if (thisCVInfoList == null || thisCVInfoList.Count == 0)
            return;
        foreach (S2CAirCraftCarrier cvInfo in Game.CVMgr.CVInfoList)
        {
            foreach (CVList cvlist in thisCVInfoList)
            {
                if (cvInfo.produceId == cvlist.CVProduceId)
                {
                    if (cvlist != null) cvlist.UpdateCV(cvInfo);
                }
            }
            // isList is false here, so the detail pane refreshes even though this carrier is
            // already on display.
            if (curCVProduceId == cvInfo.produceId)
            {
                SetInfoShow(cvInfo, false);
            }
        }

        CVInfoPanel.GetComponent<UIScrollView>().RepositionLate();
        // The list is deactivated and reactivated so its children re-run OnEnable and redraw with
        // the new data.
        CVListParent.gameObject.SetActive(false);
        CVListParent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs when a carrier is added or removed. It clears the list's children and the position map,
    /// then rebuilds from the manager's current list, so positions are renumbered from 1.
    /// </summary>
    private void CVNumChange(int cvInfoId)
    {
        NGUITools.ClearChildren(CVListParent.transform, false);
        Children.Clear();
        maxCount = Game.CVMgr.CVInfoList.Count;
        InitCV();

        LittleLoading.Close();
        // Only after a deletion is the city's carrier display reinitialised and a notice pushed.
        if (Game.CVMgr.IsDeleteCV)
        {
            CityOutSortMgr.Instance.InitCV();
            Singleton<MessageTotalMgr>.Instance.PushMessage(221);
        }
    }

    /// <summary>
    /// Hides every child of the list instead of destroying it, so the next InitCV gets the same
    /// objects back from GetFreeCVList.
    /// </summary>
    private void ClearCVList()
    {
        for (int i = 0; i < CVListParent.transform.childCount; i++)
        {
            CVListParent.transform.GetChild(i).gameObject.SetActive(false);
        }
        Children.Clear();
    }

    /// <summary>
    /// Builds one research entry per CVData row whose BuyWay is 1 or 2. The loop walks indices from
    /// GetRowCount() down to 0, so entries are added in reverse table order, and null rows are
    /// skipped.
    /// </summary>
    private void InitCVResearch()
    {
        for (int i = ExlDataMgr.CVData.GetRowCount(); i >= 0; i--)
        {
            ExlRow line = ExlDataMgr.CVData.GetRowByIndex(i);
            if (line != null)
            {
                int buyWay = 0;
                buyWay = (int)line.GetRowField(ExlField_CVData.BuyWay);
                if (buyWay == 1 || buyWay == 2)
                {
                    GameObject obj = NGUITools.AddChild(CVResearchListParent, cvResearchlistPrefab);
                    CVResearchList rl = obj.GetComponent<CVResearchList>();
                    rl.Init(line, this);
                    // Each guide target is named with the row's CVPieceID so it gets a distinct,
                    // predictable name.
                    rl.GuideTarget.name = "CVResearchList" + line.GetRowField(ExlField_CVData.CVPieceID);
                    thisCVRList.Add(rl);
                }
            }
        }
        // The table is repositioned once now and again after 0.5 seconds, once the new entries
        // have laid out.
        Invoke("RefreshCVPiece", 0.5f);
        CVResearchListParent.GetComponent<UITable>().Reposition();
    }

    private void RefreshCVPiece()
    {
        CVResearchListParent.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Scrolls the research list to 5% of its drag range, only while guide 27 is running.
    /// </summary>
    private void SetDragAmount()
    {
        if (UIGuideMgr.Instance != null && UIGuideMgr.gettype() && UIGuideMgr.Instance.GuideId == 27)
        {
            CVResearchListParent.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0, 0.05f, false);
        }
    }

    private void SendToGuide()
    {
        Game.C2CGuide();
    }

    /// <summary>
    /// Calls Refresh on every research entry when the server updates carrier pieces, then closes
    /// the loading indicator.
    /// </summary>
    private void CVPieceRefreach()
    {
        for (int i = 0; i < thisCVRList.Count; i++)
        {
            thisCVRList[i].Refresh();
        }

        LittleLoading.Close();
    }

    /// <summary>
    /// Adds a BuildingUpItemList under UpdatePanel and starts it in upgrade mode for the stored
    /// building, so BuildInfo must already be set.
    /// </summary>
    private void InitUpgrade()
    {
        buildingUpdateMgr = NGUITools.AddChild(UpdatePanel, BuildingUpdatePrefab).GetComponent<BuildingUpItemList>();
        buildingUpdateMgr.Init(BuildInfo, BuildingCreateOrUpgradeState.EUpgrade);
    }

    /// <summary>
    /// Reads up to three boost slots from the carrier's row and routes each boost value to its stat
    /// row through the boost's attribute id. Slots with id -1 or with id 200 or higher are ignored.
    /// </summary>
    private void SetAddProfileValue()
    {
        if (curCVLine != null)
        {
            int first = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostID_1);
            int firstAddValue;
            if (first != -1 && first < 200)
            {
                ExlRow firstLine = ExlDataMgr.RoleBoosts.GetRowById(first);
                int firstAttributeId = 0;
                // If the boost row is missing, the attribute id stays 0, which matches no case in
                // AddValueByAttId, so that boost has no effect.
                if (firstLine != null)
                {
                    firstAttributeId = (int)firstLine.GetRowField(ExlField_RoleBoosts.AttributeID);
                }
                firstAddValue = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostVal_1);
                AddValueByAttId(firstAttributeId, firstAddValue);
            }
            int second = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostID_2);
            int secondAddValue;
            if (second != -1 && second < 200)
            {
                ExlRow secondLine = ExlDataMgr.RoleBoosts.GetRowById(second);
                int secondAttributeId = 0;
                if (secondLine != null)
                {
                    secondAttributeId = (int)secondLine.GetRowField(ExlField_RoleBoosts.AttributeID);
                }
                secondAddValue = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostVal_2);
                AddValueByAttId(secondAttributeId, secondAddValue);
            }

            int third = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostID_3);
            if (third != -1 && third < 200)
            {
                ExlRow thirdLine = ExlDataMgr.RoleBoosts.GetRowById(third);
                int thirdAttributeId = 0;
                if (thirdLine != null)
                {
                    thirdAttributeId = (int)thirdLine.GetRowField(ExlField_RoleBoosts.AttributeID);
                }
                int thirdAddValue = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostVal_3);
                AddValueByAttId(thirdAttributeId, thirdAddValue);
            }
        }
    }

    /// <summary>
    /// Turns a flat boost into an extra slider fraction for the stat's table maximum and shows it
    /// as "+ val". The fraction is applied by Update through AddValue once the base animation ends.
    /// </summary>
    private void AddValueByAttId(int attributeId, int val)
    {
        switch (attributeId)
        {
            case 2:
                // For example, val 50 with Def_Max 500 gives 50 / 500 = 0.1, so the defence bar
                // grows by a tenth of its length. The maximums are set in SetInfoShow before
                // SetAddProfileValue calls here.
                DefAddValue = val * 1f / (Def_Max * 1f);
                DefAddValueLabel.text = "+ " + val;
                break;
            case 3:
                HealthAddValue = val * 1f / (Health_Max * 1f);
                HealthAddAttLab.text = "+ " + val;
                break;
            case 4:
                SpeedAddValue = val * 1f / (Speed_Max * 1f);
                SpeedAddValueLabel.text = "+ " + val;
                break;
            case 5:
                LoadAddValue = val * 1f / (Load_Max * 1f);
                LoadAddValueLabel.text = "+ " + val;
                break;
            case 11:
                ZhiHuiAddValue = val * 1f / (ZhiHui_Max * 1f);
                // Attribute 11 also raises the running ZhiHuiLi total that is passed to the plane
                // deploy window.
                curCVTotalZhiHuiLi += val;
                ZhiHuiLiAddValueLab.text = "+ " + val;
                break;
            case 12:
                GatherAddValue = val * 1f / (Gather_Max * 1f);
                GatherAddValueLabel.text = "+ " + val;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Merges the server's slot list into currentPlaneDic, then redraws all three slots from it. A
    /// slot with null info is stored as a new PBPlaneInfo with plane_id 0, which marks it as empty.
    /// </summary>
    private void SetPlaneGrid(List<PBIntPlaneInfo> planegrid)
    {
        foreach (PBIntPlaneInfo info in planegrid)
        {
            if (info.info != null)
            {
                if (currentPlaneDic.ContainsKey(info.gridId))
                {
                    currentPlaneDic[info.gridId] = info.info;
                }
                else
                {
                    currentPlaneDic.Add(info.gridId, info.info);
                }
            }
            else
            {
                PBPlaneInfo temp = new PBPlaneInfo();
                temp.plane_id = 0;
                currentPlaneDic[info.gridId] = temp;
            }
        }

        // All three slots are first reset to the empty look, so a slot whose plane has no AirPlane
        // row stays empty-looking even though its info is kept.
        Plane1_Lv.gameObject.SetActive(false);
        Plane2_Lv.gameObject.SetActive(false);
        Plane3_Lv.gameObject.SetActive(false);

        Plane1_Head.mainTexture = GameAssetCache.LoadTexture("a0", false);
        Plane2_Head.mainTexture = GameAssetCache.LoadTexture("a0", false);
        Plane3_Head.mainTexture = GameAssetCache.LoadTexture("a0", false);

        Plane1_Kuang.color = Color.white;
        Plane1_Null.SetActive(true);
        Plane2_Kuang.color = Color.white;
        Plane2_Null.SetActive(true);
        Plane3_Kuang.color = Color.white;
        Plane3_Null.SetActive(true);

        // For each of slots 1 to 3, a non-zero plane_id loads the plane's head texture, shows the
        // level label, and tints the label and frame by the plane's quality. Slots 2 and 3 below
        // repeat this.
        if (currentPlaneDic.ContainsKey(1))
        {
            if (currentPlaneDic[1].plane_id != 0)
            {
                plane1_Info = currentPlaneDic[1];
                ExlRow row = ExlDataMgr.AirPlane.GetRowById(plane1_Info.plane_id);
                if (row != null)
                {
                    int quality = (int)row.GetRowField(ExlField_AirPlane.PlaneQuality);
                    Plane1_Head.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetRes(plane1_Info.plane_id));

                    Plane1_Lv.gameObject.SetActive(true);
                    Plane1_Lv.text = ExlDataMgr.GetText(2000173) + currentPlaneDic[1].level;
                    Plane1_Lv.color = AirItemList.GetqualityLineIcon(quality);

                    Plane1_Kuang.color = AirItemList.GetqualityLineIcon((int)row.GetRowField(ExlField_AirPlane.PlaneQuality));

                    Plane1_Null.SetActive(false);
                }
            }
            else
            {
                // An empty slot gets a new PBPlaneInfo, so the deploy button passes a blank info
                // object rather than the previous plane's.
                plane1_Info = new PBPlaneInfo();
                Plane1_Null.SetActive(true);
                Plane1_Lv.gameObject.SetActive(false);
                Plane1_Head.mainTexture = GameAssetCache.LoadTexture("null");
                Plane1_Kuang.color = Color.white;
            }
        }
        if (currentPlaneDic.ContainsKey(2))
        {
            if (currentPlaneDic[2].plane_id != 0)
            {
                plane2_Info = currentPlaneDic[2];
                ExlRow row = ExlDataMgr.AirPlane.GetRowById(plane2_Info.plane_id);
                if (row != null)
                {
                    int quality = (int)row.GetRowField(ExlField_AirPlane.PlaneQuality);
                    Plane2_Head.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetRes(plane2_Info.plane_id));

                    Plane2_Lv.gameObject.SetActive(true);
                    Plane2_Lv.text = ExlDataMgr.GetText(2000173) + currentPlaneDic[2].level;
                    Plane2_Lv.color = AirItemList.GetqualityLineIcon(quality);


                    Plane2_Kuang.color = AirItemList.GetqualityLineIcon((int)row.GetRowField(ExlField_AirPlane.PlaneQuality));

                    Plane2_Null.SetActive(false);
                }
            }
            else
            {
                plane2_Info = new PBPlaneInfo();
                Plane2_Null.SetActive(true);
                Plane2_Lv.gameObject.SetActive(false);
                Plane2_Head.mainTexture = GameAssetCache.LoadTexture("null");
                Plane2_Kuang.color = Color.white;
            }
        }
        if (currentPlaneDic.ContainsKey(3))
        {
            if (currentPlaneDic[3].plane_id != 0)
            {
                plane3_Info = currentPlaneDic[3];
                ExlRow row = ExlDataMgr.AirPlane.GetRowById(plane3_Info.plane_id);
                if (row != null)
                {
                    int quality = (int)row.GetRowField(ExlField_AirPlane.PlaneQuality);
                    Plane3_Head.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetRes(plane3_Info.plane_id));

                    Plane3_Lv.gameObject.SetActive(true);
                    Plane3_Lv.text = ExlDataMgr.GetText(2000173) + currentPlaneDic[3].level;
                    Plane3_Lv.color = AirItemList.GetqualityLineIcon(quality);

                    Plane3_Kuang.color = AirItemList.GetqualityLineIcon((int)row.GetRowField(ExlField_AirPlane.PlaneQuality));

                    Plane3_Null.SetActive(false);
                }
            }
            else
            {
                plane3_Info = new PBPlaneInfo();
                Plane3_Null.SetActive(true);
                Plane3_Lv.gameObject.SetActive(false);
                Plane3_Head.mainTexture = GameAssetCache.LoadTexture("null");
                Plane3_Kuang.color = Color.white;
            }
        }
    }

    /// <summary>
    /// 修理中
    /// </summary>
    public GameObject repairShowCenter;
    public GameObject repairShowOffset;
    public UIWidget CvInfoPanelTweenWg;
    public UIWidget fengexianWg;

    /// <summary>
    /// Anchors the info pane and the fengexian widget to the offset point used while the repair
    /// button is visible, then resets the scroll view position, bounds and clipping to match the
    /// new top edge.
    /// </summary>
    private void SetRepairShow()
    {
        CvInfoPanelTweenWg.SetAnchor(repairShowOffset.transform);
        fengexianWg.SetAnchor(repairShowOffset.transform);
        CVInfoPanel.GetComponent<UIPanel>().topAnchor.target = repairShowOffset.transform;
        CVInfoPanel.GetComponent<UIScrollView>().ResetPosition();
        CVInfoPanel.GetComponent<UIScrollView>().RestrictWithinBounds(true);
        CVInfoPanel.GetComponent<UIScrollView>().ResetClipping();
    }
    /// <summary>
    /// Reverse of SetRepairShow: re-anchors to the centre point and resets the scroll view the same
    /// way.
    /// </summary>
    private void SetRepairNoShow()
    {
        CvInfoPanelTweenWg.SetAnchor(repairShowCenter.transform);
        fengexianWg.SetAnchor(repairShowCenter.transform);
        CVInfoPanel.GetComponent<UIPanel>().topAnchor.target = repairShowCenter.transform;
        CVInfoPanel.GetComponent<UIScrollView>().ResetPosition();
        CVInfoPanel.GetComponent<UIScrollView>().RestrictWithinBounds(true);
        CVInfoPanel.GetComponent<UIScrollView>().ResetClipping();
    }

    /// <summary>
    /// Loads a carrier into the detail pane. A call with isList true for the carrier already shown
    /// returns at once, so re-centering the same entry does not restart the animation, while
    /// UpdateCV passes false to force a refresh.
    /// </summary>
    public void SetInfoShow(S2CAirCraftCarrier cvInfo, bool isList)
    {
        if (cvInfo.produceId == curCVProduceId)
        {
            if (isList == true)
                return;
        }

        // The pane starts in the repaired state (button hidden, centre anchoring, default bar
        // sprite) and is changed below only if HP is short.
        CureAddHpBtn.gameObject.SetActive(false);
        SetRepairNoShow();
        CureAddHpBtn.GetComponent<TweenAlpha>().enabled = false;
        CurHpSliderBgSpr.spriteName = "MT-hangmuxuetiao_lv";

        // Clears the boost fractions, labels, sliders, finish flags and ZhiHuiLi total before the
        // new values are computed, so nothing from the previous carrier is left over.
        SetCVNullData();
        tempCVInfo = cvInfo;
        curCVProduceId = cvInfo.produceId;
        curCVInfoId = cvInfo.infoId;
        curCVState = cvInfo.state;
        curCVFormatinoId = cvInfo.formationId;
        curCVHealth = cvInfo.currentHp;
        curCVExp = cvInfo.exp;

        // Any state outside 0 to 5 leaves isInAutoHealth as it was.
        if (curCVState == 2 || curCVState == 4 || curCVState == 5)
        {
            isInAutoHealth = false;
        }
        else if (curCVState == 0 || curCVState == 1 || curCVState == 3)
        {
            isInAutoHealth = true;
        }

        // Without a table row the method stops here. The pane stays blank, but the cur* ids, state
        // and tempCVInfo already refer to the new carrier.
        curCVLine = ExlDataMgr.CVData.GetRowById(cvInfo.infoId);
        if (curCVLine == null)
        {
            return;
        }

        curCVNameStr = ExlDataMgr.GetTranslation(curCVLine.GetRowField(ExlField_CVData.CVName).ToString());
        curCVLv = cvInfo.level;
        curSellPriceStr = (int)curCVLine.GetRowField(ExlField_CVData.CVSale);
        SpecialDetail.text = ExlDataMgr.GetTranslation(curCVLine.GetRowField(ExlField_CVData.CVSpecial).ToString());

        CurLvLabel.text = ExlDataMgr.GetText(2000173) + curCVLv;
        curCVQuality = (int)curCVLine.GetRowField(ExlField_CVData.CVQuality);
        SetLv(curCVQuality);

        // Max HP comes from the carrier id and level. For example, 3,000 of 12,000 HP sets the HP
        // bar to 0.25.
        maxHp = ExlField_CVData.GetHpRealValue(cvInfo.infoId, curCVLv);
        CurHpValueLab.text = ExlDataMgr.GetText(4906) + ": " + GameCoinUtil.ToQianFenHaoString(curCVHealth) + " / " + GameCoinUtil.ToQianFenHaoString(maxHp);
        CurHpSlider.value = curCVHealth * 1f / (maxHp * 1f);

        // The repair button appears only when HP is short and the state is not 4. State 3 also
        // swaps the bar to the alternate sprite.
        if (curCVHealth < maxHp && curCVState != 4)
        {
            CureAddHpBtn.gameObject.SetActive(true);
            SetRepairShow();

            if (curCVState == 3)
            {
                CurHpSliderBgSpr.spriteName = "MT-hangmuxuetiao";
            }
        }

        // Health is the one bar scaled by a power curve; the other five bars are plain value /
        // table maximum.
        Health_Max = int.Parse(curCVLine.GetRowField(ExlField_CVData.CV_HP_Z).ToString());
        HealthAttLab.text = GameCoinUtil.ToQianFenHaoString(maxHp);
        float index = float.Parse(ExlField_GameConfig.GetArg1(83));
        // With an exponent of 0.5, maxHp 400 and Health_Max 1,600 give 20 / 40 = 0.5 instead of
        // the linear 0.25.
        HealthValue = Mathf.Pow(maxHp, index) * 1f / (Mathf.Pow(Health_Max, index) * 1f);

        DefValueLabel.text = GameCoinUtil.ToQianFenHaoString(ExlField_CVData.GetDefRealValue(cvInfo.infoId, cvInfo.level));
        Def_Max = (int)curCVLine.GetRowField(ExlField_CVData.CVDef_Z);
        DefValue = ExlField_CVData.GetDefRealValue(cvInfo.infoId, cvInfo.level) * 1f / (Def_Max * 1f);

        SpeedValueLabel.text = GameCoinUtil.ToQianFenHaoString(ExlField_CVData.GetSpeedRealValue(cvInfo.infoId, cvInfo.level)) + " " + ExlDataMgr.GetText(4901);
        Speed_Max = (int)curCVLine.GetRowField(ExlField_CVData.Speed_Z);
        SpeedValue = ExlField_CVData.GetSpeedRealValue(cvInfo.infoId, cvInfo.level) * 1f / (Speed_Max * 1f);

        // The base ZhiHuiLi value is added to the total reset in SetCVNullData. SetAddProfileValue
        // may add more to it below.
        int temp = ExlField_CVData.GetCommandRealValue(cvInfo.infoId, cvInfo.level);
        curCVTotalZhiHuiLi = curCVTotalZhiHuiLi + temp;
        ZhiHuiLiValueLab.text = GameCoinUtil.ToQianFenHaoString(temp);
        ZhiHui_Max = (int)curCVLine.GetRowField(ExlField_CVData.Command_Z);
        ZhiHuiValue = ExlField_CVData.GetCommandRealValue(cvInfo.infoId, cvInfo.level) * 1f / (ZhiHui_Max * 1f);

        LoadValueLabel.text = GameCoinUtil.ToQianFenHaoString(ExlField_CVData.GetLoadRealValue(cvInfo.infoId, cvInfo.level)) + " " + ExlDataMgr.GetText(4900);
        Load_Max = (int)curCVLine.GetRowField(ExlField_CVData.Cargo_Z);
        LoadValue = ExlField_CVData.GetLoadRealValue(cvInfo.infoId, cvInfo.level) * 1f / (Load_Max * 1f);

        GatherValueLabel.text = GameCoinUtil.ToQianFenHaoString(ExlField_CVData.GetGatherRealValue(cvInfo.infoId, cvInfo.level)) + " " + ExlDataMgr.GetText(4904);
        Gather_Max = (int)curCVLine.GetRowField(ExlField_CVData.Gather_Z);
        GatherValue = ExlField_CVData.GetGatherRealValue(cvInfo.infoId, cvInfo.level) * 1f / (Gather_Max * 1f);

        // Boosts are computed after every *_Max field is set, because AddValueByAttId divides by
        // them.
        SetAddProfileValue();

        // Both flags are set together here: isCanChange opens the animation gate in Update, and
        // isChange starts the run.
        isChange = true;
        isCanChange = true;


        // battlePlane is walked with foreach, so it must not be null.
        SetPlaneGrid(cvInfo.battlePlane);

        StrengthenBtnLabel.text = ExlDataMgr.GetText(5011) + " " + cvInfo.skillPoint.ToString();

        SetDesPanel();

        // The scroll view is reset after all labels change, so the pane's bounds match the new
        // content.
        CVInfoPanel.GetComponent<UIScrollView>().ResetPosition();
        CVInfoPanel.GetComponent<UIScrollView>().RestrictWithinBounds(true);
        CVInfoPanel.GetComponent<UIScrollView>().ResetClipping();
    }

    /// <summary>
    /// Returns the pane to a neutral state: flags false, boost fractions 0, labels empty, sliders 0
    /// and quality tints white.
    /// </summary>
    private void SetCVNullData()
    {
        flag1 = false;
        flag2 = false;
        flag3 = false;
        flag4 = false;
        flag5 = false;
        flag6 = false;
        curCVTotalZhiHuiLi = 0;
        DefAddValue = 0;
        HealthAddValue = 0;
        SpeedAddValue = 0;
        LoadAddValue = 0;
        ZhiHuiAddValue = 0;
        GatherAddValue = 0;
        DefAddValueLabel.text = string.Empty;
        HealthAddAttLab.text = string.Empty;
        SpeedAddValueLabel.text = string.Empty;
        LoadAddValueLabel.text = string.Empty;
        ZhiHuiLiAddValueLab.text = string.Empty;
        GatherAddValueLabel.text = string.Empty;
        HealthAttLab.text = string.Empty;
        HealthSlider.value = 0.0f;
        HealthAddAttLab.text = string.Empty;
        DefValueLabel.text = string.Empty;
        DefSlider.value = 0.0f;
        DefAddValueLabel.text = string.Empty;
        SpeedValueLabel.text = string.Empty;
        SpeedSlider.value = 0.0f;
        SpeedAddValueLabel.text = string.Empty;
        ZhiHuiLiValueLab.text = string.Empty;
        ZhiHuiLiSlider.value = 0.0f;
        ZhiHuiLiAddValueLab.text = string.Empty;
        LoadValueLabel.text = string.Empty;
        LoadSlider.value = 0.0f;
        LoadAddValueLabel.text = string.Empty;
        GatherValueLabel.text = string.Empty;
        GatherSlider.value = 0.0f;
        GatherAddValueLabel.text = string.Empty;
        CVPinZhiDi.color = Color.white;
        CVPinZhiDiFun.SetPinColor(Color.white);
        CVPinZhiDiFun.SetDiColor(Color.white);
        CVPinZhiBgXiao1.color = Color.white;
        CVPinZhiBgXiao2.color = Color.white;
    }

    /// <summary>
    /// Tints the quality widgets for qualities 2 to 5, one palette each. Any other value keeps the
    /// white set by SetCVNullData.
    /// </summary>
    private void SetLv(int lv)
    {
        if (lv == 2)
        {
            CVPinZhiDi.color = new Color(0.17254902f, 0.3019608f, 0.1254902f);
            CVPinZhiDiFun.SetPinColor(new Color(0.42745098f, 0.9647059f, 0.23529412f));
            CVPinZhiDiFun.SetDiColor(new Color(0.3882353f, 0.85882354f, 0.20392157f));
            CVPinZhiBgXiao1.color = new Color(0.22745098f, 1f, 0.34117648f);
            CVPinZhiBgXiao2.color = new Color(0.22745098f, 1f, 0.34117648f);
        }
        if (lv == 3)
        {
            CVPinZhiDi.color = new Color(0.14901961f, 0.26666668f, 0.3764706f);
            CVPinZhiDiFun.SetPinColor(new Color(0.4117647f, 0.78431374f, 0.9647059f));
            CVPinZhiDiFun.SetDiColor(new Color(0.05882353f, 0.57254905f, 1));
            CVPinZhiBgXiao1.color = new Color(0.3764706f, 0.87058824f, 1f);
            CVPinZhiBgXiao2.color = new Color(0.3764706f, 0.87058824f, 1f);
        }
        if (lv == 4)
        {
            CVPinZhiDi.color = new Color(0.37254903f, 0.20784314f, 0.36862746f);
            CVPinZhiDiFun.SetPinColor(new Color(0.9529412f, 0.4117647f, 0.9647059f));
            CVPinZhiDiFun.SetDiColor(new Color(1, 0.26666668f, 0.98039216f));
            CVPinZhiBgXiao1.color = new Color(1, 0, 0.92941177f);
            CVPinZhiBgXiao2.color = new Color(1, 0, 0.92941177f);
        }
        if (lv == 5)
        {
            CVPinZhiDi.color = new Color(0.5647059f, 0.2f, 0f);
            CVPinZhiDiFun.SetPinColor(new Color(1, 0.5568628f, 0f));
            CVPinZhiDiFun.SetDiColor(new Color(0.8392157f, 0.25882354f, 0f));
            CVPinZhiBgXiao1.color = new Color(1, 0.70980394f, 0.19215687f);
            CVPinZhiBgXiao2.color = new Color(1, 0.70980394f, 0.19215687f);
        }
    }

    /// <summary>
    /// Fills the description popup from the current row. The experience cap comes from the
    /// carrier's quality and level, and the text reads as "exp/max".
    /// </summary>
    private void SetDesPanel()
    {
        if (curCVLine != null)
        {
            string iconPath = curCVLine.GetRowField(ExlField_CVData.HeadRes).ToString();
            CVDesHeadIcon.mainTexture = GameAssetCache.LoadTexture(iconPath);
            CVDesNameLabel.text = ExlDataMgr.GetTranslation(curCVLine.GetRowField(ExlField_CVData.CVName).ToString()) + Lang.ExlDataMgr.GetText(5018);
            CVDesLabel.text = ExlDataMgr.GetTranslation(curCVLine.GetRowField(ExlField_CVData.CVDescription).ToString());

            CVDesLvLabel.text = curCVLv.ToString();
            long maxExp = ExlField_CVLevel.GetMaxExpByLv(curCVQuality, curCVLv);
            CVDesExpLabel.text = GameCoinUtil.ToQianFenHaoString(curCVExp) + "/" + GameCoinUtil.ToQianFenHaoString(maxExp);
        }
    }

    /// <summary>
    /// The overloads with and without an argument do different things: this one only shows or hides
    /// the popup, while the parameterless one fills it.
    /// </summary>
    public void SetDesPanel(bool isActive)
    {
        CVDesPanel.SetActive(isActive);
    }

    public void ShowDes()
    {
        SetDesPanel(true);
    }

    public void HideDes()
    {
        SetDesPanel(false);
    }

    /// <summary>
    /// Switches to the base tab: it updates the radio visuals, panels and tab flags, then
    /// repositions the carrier list and re-centers on the first entry after 0.3 seconds.
    /// </summary>
    public void OnClickBaseBtn()
    {
        BaseBottomBtn.SetActive(true);
        BaseBottomBg.SetActive(false);
        ResearchBottomLab.gameObject.SetActive(false);
        Game.Instance.ChangeRadioButton(0, CVBaseBtn, 120);
        Game.Instance.ChangeRadioButton(1, CVResearchBtn, 120);
        Game.Instance.ChangeRadioButton(1, CVUpdateBtn, 120);
        CVBasePanel.SetActive(true);
        CVResearchPanel.SetActive(false);
        CVUpdatePanel.SetActive(false);
        isClickBaseBtn = true;
        isClickResearchBtn = false;
        isClickUpdateBtn = false;

        //修复窗口缩放在界面切换时显示不全的问题
        CVListParent.gameObject.GetComponent<UITable>().Reposition();
        // The list is deactivated and reactivated so its children re-run OnEnable after the tab
        // switch.
        CVListParent.gameObject.SetActive(false);
        CVListParent.gameObject.SetActive(true);
        Invoke("InitPosition", 0.3f);
    }

    /// <summary>
    /// These three flags record the last opened tab. OnClickResearchBtn uses them to restore the
    /// radio selection when the research tab is locked.
    /// </summary>
    private bool isClickBaseBtn = false;
    private bool isClickResearchBtn = false;
    private bool isClickUpdateBtn = false;

    /// <summary>
    /// Shared by CheckBuildOpen and CheckPlaneFatoryBuildOpen; it holds the level required by
    /// whichever check ran last.
    /// </summary>
    private int _level;
    /// <summary>
    /// Opens the research tab only when config 89's building requirement is met. Otherwise it
    /// pushes a notice and puts the radio buttons back on the previously opened tab.
    /// </summary>
    public void OnClickResearchBtn()
    {
        
        if (!CheckBuildOpen(89))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127006);
            if (isClickBaseBtn)
            {
                CVBaseBtn.GetComponent<UIRadioButton>().Set(true);
            }
            CVResearchBtn.GetComponent<UIRadioButton>().Set(false);
            if (isClickUpdateBtn)
            {
                CVUpdateBtn.GetComponent<UIRadioButton>().Set(true);
            }
           
        }
        else
        {
            OnClickResearchBtn1();
        }
    }

    /// <summary>
    /// Returns true only when the config row exists and building 1 is both unlocked and at or above
    /// the row's Arg2 level. A missing row returns false.
    /// </summary>
    private bool CheckBuildOpen(int configId)
    {
        net_pb.S2CBuildingInfo buildingInfo = null;
        bool activeStatus = false;
        ExlRow pRow = ExlDataMgr.GameConfig.GetRowById(configId);
        if (pRow != null)
        {

            // Arg2 is parsed with int.Parse, so a non-numeric entry throws. The building lookup's
            // result is used without a null check.
            _level = int.Parse(pRow.GetRowField(ExlField_GameConfig.Arg2).ToString());
            buildingInfo = Game.CityMgr.GetBuildingInfoById(1);
            if (buildingInfo.level >= _level && buildingInfo.unlock > 0)
            {
                activeStatus = true;
            }
        }
        return activeStatus;
    }

    /// <summary>
    /// Switches to the research tab, then staggers three delayed steps: reposition at 0.22 seconds,
    /// the guide scroll at 0.3 and the guide notification at 0.5.
    /// </summary>
    private void OnClickResearchBtn1()
    {

        CVBaseBtn.GetComponent<UIRadioButton>().Set(false);
        CVResearchBtn.GetComponent<UIRadioButton>().Set(true);
        CVUpdateBtn.GetComponent<UIRadioButton>().Set(false);
        BaseBottomBtn.SetActive(false);
        BaseBottomBg.SetActive(true);
        ResearchBottomLab.gameObject.SetActive(true);
        CVBasePanel.SetActive(false);
        CVResearchPanel.SetActive(true);
        CVUpdatePanel.SetActive(false);

        isClickBaseBtn = false;
        isClickResearchBtn = true;
        isClickUpdateBtn = false;

        Game.Instance.ChangeRadioButton(1, CVBaseBtn, 120);
        Game.Instance.ChangeRadioButton(0, CVResearchBtn, 120);
        Game.Instance.ChangeRadioButton(1, CVUpdateBtn, 120);
        Invoke("RefreshCVPiece", 0.22f);
        Invoke("SetDragAmount", 0.3f);
        Invoke("SendToGuide", 0.5f);
    }

    /// <summary>
    /// Switches to the upgrade tab, notifies the guide system and hides both the guide finger and
    /// the weak guide.
    /// </summary>
    public void OnClickUpdateBtn()
    {
        BaseBottomBtn.SetActive(false);
        BaseBottomBg.SetActive(true);
        ResearchBottomLab.gameObject.SetActive(false);
        Game.Instance.ChangeRadioButton(1, CVBaseBtn, 120);
        Game.Instance.ChangeRadioButton(1, CVResearchBtn, 120);
        Game.Instance.ChangeRadioButton(0, CVUpdateBtn, 120);

        isClickBaseBtn = false;
        isClickResearchBtn = false;
        isClickUpdateBtn = true;

        CVBasePanel.SetActive(false);
        CVResearchPanel.SetActive(false);
        CVUpdatePanel.SetActive(true);
        Game.C2CGuide();
        CVBaseBtn.GetComponent<UIRadioButton>().Set(false);
        SetGuide(false);

        WorldUIMain.Instance.HideWeakGuide();
    }

    /// <summary>
    /// Moves to the entry before the centered one. It falls back to two positions back when the
    /// previous key is missing, and does nothing when neither key exists. From position 3, key 2 is
    /// tried first, then key 1.
    /// </summary>
    public void OnClickLeft()
    {
        int index = GetIndex();
        if (Children.ContainsKey(index - 1))
        {
            CVListParent.CenterOn(Children[index - 1].transform);
        }
        else if (Children.ContainsKey(index - 2))
        {
            CVListParent.CenterOn(Children[index - 2].transform);
        }
    }

    /// <summary>
    /// Mirror of OnClickLeft, moving forward by one position, or by two when the next key is
    /// missing.
    /// </summary>
    public void OnClickRight()
    {
        int index = GetIndex();
        if (Children.ContainsKey(index + 1))
        {
            CVListParent.CenterOn(Children[index + 1].transform);
        }
        else if (Children.ContainsKey(index + 2))
        {
            CVListParent.CenterOn(Children[index + 2].transform);
        }
    }

    /// <summary>
    /// Centers the list on position 1 when at least one entry exists.
    /// </summary>
    private void InitPosition()
    {
        if (Children.ContainsKey(1))
        {
            CVListParent.CenterOn(Children[1].transform);
        }
    }

    /// <summary>
    /// Returns the position key of the entry whose CVBianduiId matches the dock manager's
    /// AlertFormationID, or -1 when none matches.
    /// </summary>
    private int GetJingJieIndex()
    {
        foreach (KeyValuePair<int, GameObject> pair in Children)
        {
            if (pair.Value.GetComponent<CVList>().CVBianduiId == Game.DockMgr.AlertFormationID)
            {
                return pair.Key;
            }
        }
        return -1;
    }
    /// <summary>
    /// Finds the position key whose GameObject is the one currently centered, scanning keys 0 to
    /// childCount.
    /// </summary>
    private int GetIndex()
    {
        for (int i = 0; i <= CVListParent.transform.childCount; i++)
        {
            if (Children.ContainsKey(i) && Children[i] == CVListParent.centeredObject)
            {
                return i;
            }
        }
        // -100 means no centered entry was found; InitCVInfo then leaves both arrows visible.
        return -100;
    }

    /// <summary>
    /// Opens the cure box with a diamond cost based on the carrier's cure time, rounded up to whole
    /// 60-unit blocks and multiplied by config 73's Arg2 rate.
    /// </summary>
    public void OnClickAddHpBtn()
    {
        GameObject cureBox = WorldUIMain.Instance.OpenWindows("Prefabs/Base/CVCureBox");
        int hpTtoDiamond = int.Parse(ExlField_GameConfig.GetArg2(73));
        float totalTime = Game.CVMgr.GetCureTimeById(curCVProduceId);
        int cureNeedDiamond = 0;
        // For example, 150 gives 150 / 60 = 2.5 plus 1 for the remainder = 3.5, which truncates to
        // 3 blocks. 120 gives exactly 2 blocks.
        if (totalTime >= 60)
        {
            float minutes = totalTime / 60f;
            int add;
            if (totalTime % 60f == 0)
            {
                add = 0;
            }
            else
            {
                add = 1;
            }
            // The cast truncates the sum before the multiplication, so a fractional block plus the
            // +1 rounds up.
            cureNeedDiamond = (int)(minutes + add) * hpTtoDiamond;
        }
        else
        {
            // Any time under 60, including 0, costs one block.
            cureNeedDiamond = 1 * hpTtoDiamond;
        }
        cureBox.GetComponent<CVCureBox>().Init(curCVProduceId, cureNeedDiamond, curCVLine);
    }

    /// <summary>
    /// Opens the dock UI for the type-2 building. For carriers in any state other than 0, it also
    /// opens the detail for the carrier's formation.
    /// </summary>
    public void OnClickBianDuiBtn()
    {
        foreach (var item in Game.CityMgr.MainCityInfo.building_info)
        {
            if (item.type == 2)
            {
                GameObject dockObj = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Dock/DockUI", (int)E_COMMONUI_CATEGORY.NONE);
                if (dockObj == null)
                {
                    return;
                }
                DockUI dock = dockObj.GetComponent<DockUI>();
                dock.Init(item);
                if (curCVState != 0)
                {
                    dock.OpenDetail(curCVFormatinoId);
                }
            }
        }
    }

    /// <summary>
    /// Opens the deploy window for slot 1 when the plane factory is open. An empty slot also needs
    /// the plane manager to allow another deployment; otherwise a notice is pushed instead.
    /// </summary>
    public void OnClickDeplayPlaneBtn1()
    {
        if (!CheckPlaneFatoryBuildOpen())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127007);
            return;
        }
        else if (Plane1_Null.activeSelf == true && !Game.AirPlaneMgr.CheckCanDeployPlane())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120020);
        }
        else
        {
            GameObject cvPlaneDeployUI = WorldUIMain.Instance.OpenWindows("Prefabs/Base/CVAirDeployPanel");
            // The slot's server entry is passed when it holds a plane; otherwise the blank
            // plane1_Info set by SetPlaneGrid is passed.
            if (currentPlaneDic[1].plane_id != 0)
            {
                cvPlaneDeployUI.GetComponent<CVPlaneDeployUI>().Init(1, curCVProduceId, currentPlaneDic[1], curCVTotalZhiHuiLi);
            }
            else
            {
                cvPlaneDeployUI.GetComponent<CVPlaneDeployUI>().Init(1, curCVProduceId, plane1_Info, curCVTotalZhiHuiLi);
            }
        }
    }

    /// <summary>
    /// Same flow as OnClickDeplayPlaneBtn1, for slot 2.
    /// </summary>
    public void OnClickDeplayPlaneBtn2()
    {
        if (!CheckPlaneFatoryBuildOpen())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127007);
            return;
        }
        else if (Plane2_Null.activeSelf == true && !Game.AirPlaneMgr.CheckCanDeployPlane())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120020);
        }
        else
        {
            GameObject cvPlaneDeployUI = WorldUIMain.Instance.OpenWindows("Prefabs/Base/CVAirDeployPanel");
            if (currentPlaneDic[2].plane_id != 0)
            {
                cvPlaneDeployUI.GetComponent<CVPlaneDeployUI>().Init(2, curCVProduceId, currentPlaneDic[2], curCVTotalZhiHuiLi);
            }
            else
            {
                cvPlaneDeployUI.GetComponent<CVPlaneDeployUI>().Init(2, curCVProduceId, plane2_Info, curCVTotalZhiHuiLi);
            }
        }
    }

    /// <summary>
    /// Same flow as OnClickDeplayPlaneBtn1, for slot 3.
    /// </summary>
    public void OnClickDeplayPlaneBtn3()
    {
        if (!CheckPlaneFatoryBuildOpen())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127007);
            return;
        }
        else if (Plane3_Null.activeSelf == true && !Game.AirPlaneMgr.CheckCanDeployPlane())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120020);
        }
        else
        {
            GameObject cvPlaneDeployUI = WorldUIMain.Instance.OpenWindows("Prefabs/Base/CVAirDeployPanel");
            if (currentPlaneDic[3].plane_id != 0)
            {
                cvPlaneDeployUI.GetComponent<CVPlaneDeployUI>().Init(3, curCVProduceId, currentPlaneDic[3], curCVTotalZhiHuiLi);
            }
            else
            {
                cvPlaneDeployUI.GetComponent<CVPlaneDeployUI>().Init(3, curCVProduceId, plane3_Info, curCVTotalZhiHuiLi);
            }
        }
    }

    /// <summary>
    /// Same check as CheckBuildOpen, but with config row 90 and building 9.
    /// </summary>
    private bool CheckPlaneFatoryBuildOpen()
    {
        net_pb.S2CBuildingInfo buildingInfo = null;
        bool activeStatus = false;
        ExlRow pRow = ExlDataMgr.GameConfig.GetRowById(90);
        if (pRow != null)
        {

            _level = int.Parse(pRow.GetRowField(ExlField_GameConfig.Arg2).ToString());
            buildingInfo = Game.CityMgr.GetBuildingInfoById(9);

            if (buildingInfo.level >= _level && buildingInfo.unlock > 0)
            {
                activeStatus = true;
            }
        }
        return activeStatus;
    }


    /// <summary>
    /// Opens the skill panel for the shown carrier, using both its produceId and its table id.
    /// </summary>
    public void OnClickStrengthBtn()
    {
        GameObject cvSkillPanel = WorldUIMain.Instance.OpenWindows("Prefabs/Base/CVSkillPanel");
        cvSkillPanel.GetComponent<CVSkillPanel>().InitCVSkillTree(curCVProduceId, curCVInfoId);
    }

    /// <summary>
    /// Opens the sell dialog with the shown carrier's id, name plus level text, table sale price,
    /// row and state.
    /// </summary>
    public void OnClickSellBtn()
    {
        GameObject cvSellMsgBoxObj = WorldUIMain.Instance.OpenWindows("Prefabs/Base/CVSellMsgBox");
        if (cvSellMsgBoxObj != null)
        {
            cvSellMsgBoxObj.GetComponent<CVSellMsgBox>().Init(curCVProduceId, curCVNameStr + ExlDataMgr.GetText(2000051) + curCVLv, curSellPriceStr, curCVLine, curCVState);
        }
    }

    /// <summary>
    /// Gate for the slider animation: isChange marks a run in progress, and isCanChange stays false
    /// until the first SetInfoShow.
    /// </summary>
    private bool isChange = false;
    private bool isCanChange = false;
    private float HealthValue = 0;
    private float HealthAddValue = 0;
    private int Health_Max = 0;
    private float DefValue = 0;
    private float DefAddValue = 0;
    private int Def_Max = 0;
    private float SpeedValue = 0;
    private float SpeedAddValue = 0;
    private int Speed_Max = 0;
    private float ZhiHuiValue = 0;
    private float ZhiHuiAddValue = 0;
    private int ZhiHui_Max = 0;
    private float LoadValue = 0;
    private float LoadAddValue = 0;
    private int Load_Max = 0;
    private float GatherValue = 0;
    private float GatherAddValue = 0;
    private int Gather_Max = 0;
    /// <summary>
    /// Finish flags for the six bars, in order health, defence, speed, gather, ZhiHuiLi and load.
    /// Update sets each one when its bar reaches its target.
    /// </summary>
    private bool flag1 = false;
    private bool flag2 = false;
    private bool flag3 = false;
    private bool flag4 = false;
    private bool flag5 = false;
    private bool flag6 = false;

    /// <summary>
    /// Each frame while the gate is open, every bar moves 0.1 toward its target and snaps to it
    /// when it passes. From 0 toward 0.35, the bar reads 0.1, 0.2, 0.3, then passes 0.35 and snaps
    /// to it on the fourth frame.
    /// </summary>
    void Update()
    {
        if (isChange == true && isCanChange == true)
        {
            // A bar already at its target takes the else branch, drops by 0.1, then snaps straight
            // back and sets its flag.
            if (HealthSlider.value < HealthValue)
            {
                HealthSlider.value = HealthSlider.value + 0.1f;
                if (HealthSlider.value >= HealthValue)
                {
                    HealthSlider.value = HealthValue;
                    flag1 = true;
                }
            }
            else
            {
                HealthSlider.value = HealthSlider.value - 0.1f;
                if (HealthSlider.value <= HealthValue)
                {
                    HealthSlider.value = HealthValue;
                    flag1 = true;
                }
            }


            if (DefSlider.value < DefValue)
            {
                DefSlider.value = DefSlider.value + 0.1f;
                if (DefSlider.value >= DefValue)
                {
                    DefSlider.value = DefValue;
                    flag2 = true;
                }
            }
            else
            {
                DefSlider.value = DefSlider.value - 0.1f;
                if (DefSlider.value <= DefValue)
                {
                    DefSlider.value = DefValue;
                    flag2 = true;
                }
            }


            if (SpeedSlider.value < SpeedValue)
            {
                SpeedSlider.value = SpeedSlider.value + 0.1f;
                if (SpeedSlider.value >= SpeedValue)
                {
                    SpeedSlider.value = SpeedValue;
                    flag3 = true;
                }
            }
            else
            {
                SpeedSlider.value = SpeedSlider.value - 0.1f;
                if (SpeedSlider.value <= SpeedValue)
                {
                    SpeedSlider.value = SpeedValue;
                    flag3 = true;
                }
            }


            if (GatherSlider.value < GatherValue)
            {
                GatherSlider.value = GatherSlider.value + 0.1f;
                if (GatherSlider.value >= GatherValue)
                {
                    GatherSlider.value = GatherValue;
                    flag4 = true;
                }
            }
            else
            {
                GatherSlider.value = GatherSlider.value - 0.1f;
                if (GatherSlider.value <= GatherValue)
                {
                    GatherSlider.value = GatherValue;
                    flag4 = true;
                }
            }


            if (ZhiHuiLiSlider.value < ZhiHuiValue)
            {
                ZhiHuiLiSlider.value = ZhiHuiLiSlider.value + 0.1f;
                if (ZhiHuiLiSlider.value >= ZhiHuiValue)
                {
                    ZhiHuiLiSlider.value = ZhiHuiValue;
                    flag5 = true;
                }
            }
            else
            {
                ZhiHuiLiSlider.value = ZhiHuiLiSlider.value - 0.1f;
                if (ZhiHuiLiSlider.value <= ZhiHuiValue)
                {
                    ZhiHuiLiSlider.value = ZhiHuiValue;
                    flag5 = true;
                }
            }


            if (LoadSlider.value < LoadValue)
            {
                LoadSlider.value = LoadSlider.value + 0.1f;
                if (LoadSlider.value >= LoadValue)
                {
                    LoadSlider.value = LoadValue;
                    flag6 = true;
                }
            }
            else
            {
                LoadSlider.value = LoadSlider.value - 0.1f;
                if (LoadSlider.value <= LoadValue)
                {
                    LoadSlider.value = LoadValue;
                    flag6 = true;
                }
            }

            // Once all six bars have arrived, the run ends and each boost fraction from
            // AddValueByAttId is applied through AddValue, so boosts land on top of the base
            // values.
            if (flag1 == true && flag2 == true && flag3 == true && flag4 == true && flag5 == true && flag6 == true)
            {

                isChange = false;
                DefSlider.AddValue(DefAddValue);
                HealthSlider.AddValue(HealthAddValue);
                SpeedSlider.AddValue(SpeedAddValue);
                LoadSlider.AddValue(LoadAddValue);
                ZhiHuiLiSlider.AddValue(ZhiHuiAddValue);
                GatherSlider.AddValue(GatherAddValue);
            }
        }


        // Auto-heal display, throttled to once per second of real time, so it keeps ticking even
        // when the game's timeScale changes.
        if (isInAutoHealth && Time.realtimeSinceStartup > nextFormatTime)
        {
            nextFormatTime = Time.realtimeSinceStartup + delayFormatTime;
            curRecoverHP = tempCVInfo.currentHp;

            // Full HP with needTime -1 ends healing: the repair button is hidden, anchoring is
            // restored, the final HP text is shown and the ticks stop.
            if (maxHp - curRecoverHP <= 0 && tempCVInfo.needTime == -1)
            {
                if (CureAddHpBtn.gameObject.activeSelf)
                {
                    CureAddHpBtn.gameObject.SetActive(false);
                    SetRepairNoShow();
                    CureAddHpBtn.GetComponent<TweenAlpha>().enabled = false;
                }
                CurHpValueLab.text = ExlDataMgr.GetText(4906) + ": " + GameCoinUtil.ToQianFenHaoString(curRecoverHP) + " / " + GameCoinUtil.ToQianFenHaoString(maxHp);
                CurHpSliderBgSpr.spriteName = "MT-hangmuxuetiao_lv";
                isInAutoHealth = false;
                return;
            }

            // In state 3 the label shows the remaining time instead of HP.
            if (curCVState == 3)
            {
                // Missing HP is divided by config 73's Arg1 rate with integer division. For
                // example, 600 missing at rate 10 gives 60, which is passed to the time formatter.
                int index = (maxHp - curRecoverHP) / int.Parse(ExlField_GameConfig.GetArg1(73));
                CurHpValueLab.text = string.Format(ExlDataMgr.GetText(5019), DateTimeExtend.ToSmartTimeFormatString(index));
            }
            else
            {
                CurHpValueLab.text = ExlDataMgr.GetText(4906) + ": " + GameCoinUtil.ToQianFenHaoString(curRecoverHP) + " / " + GameCoinUtil.ToQianFenHaoString(maxHp);
            }
            // The HP bar follows the latest value every tick, for example 9,000 of 12,000 gives
            // 0.75.
            CurHpSlider.value = curRecoverHP * 1f / (maxHp * 1f);
        }
    }

    /// <summary>
    /// Runs when the server grants a carrier. If the table has a row for it, every panel and window
    /// is closed, the success panel is shown in the city UI and a notice carries the image id.
    /// </summary>
    private void GetCV(int infoId)
    {
        LittleLoading.Close();
        ExlRow line = ExlDataMgr.CVData.GetRowById(infoId);
        if (line != null)
        {
            WorldUIMain.Instance.CloseAllUIPanel();
            WorldUIMain.Instance.CloseAllWindows();

            GameObject obj = GameAssetCache.LoadPrefab("Prefabs/Base/CVGetSuccessPanel") as GameObject;
            GameObject cvGeyPanle = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, obj);
            cvGeyPanle.GetComponent<CVGetSuccessUI>().Init(line);
            Singleton<MessageTotalMgr>.Instance.PushMessage(222, false, line.GetRowField(ExlField_CVData.CVImageID));
        }
    }

    /// <summary>
    /// The guide check is delayed by 0.5 seconds so it runs after the window's setup.
    /// </summary>
    private void SetGuide() {
        Invoke("SetGuide2", 0.5f);
    }
    /// <summary>
    /// The finger is shown only when the building is at level 2 and the guide manager, when
    /// present, does not report the exit state.
    /// </summary>
    private void SetGuide2() {
        int level = BuildInfo.level;
        if (level != 2) {
            SetGuide(false);
            return;
        }
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit()) {
            SetGuide(false);
            return;
        }
        SetGuide(true);
    }

    /// <summary>
    /// Shows or hides the guide finger, doing nothing when no finger object is assigned.
    /// </summary>
    private void SetGuide(bool temp) {
        if (GuideFingerObj == null) {
            return;
        }
        GuideFingerObj.SetActive(temp);
    }

    /// <summary>
    /// Handler for the window-effect event. Its argument is ignored and the finger is always
    /// hidden.
    /// </summary>
    private void CancleGuide(bool temp) {
        SetGuide(false);
    }
}
