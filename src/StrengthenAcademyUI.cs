/*
 * Runs the academy screen in three modes, kept in State: war skills, development skills and a
 * building-upgrade panel. Start builds the queue-time bar, opens development mode, then applies a
 * skill focus that InitPosition may have stored earlier. Each mode switch toggles the panels and
 * builds its skill list on the first visit, then only refreshes it after that. Game events
 * registered in OnEnable refresh all SkillsList items when skills or resources change. They also
 * swap the bottom area between skill controls and the queue-time bar as a science queue starts or
 * ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class StrengthenAcademyUI : MonoBehaviour {

    public UIScrollView WarSkillPanel;
    public UIScrollView DevelopSkillPanel;
    public GameObject UpPanel;
    public GameObject BottomPanel;
    public GameObject WarSkillParent;
    public GameObject DevelopSkillParent;
    public GameObject WarSkillPic;
    public GameObject DevelopPic;
    public GameObject SkillBottom;
    public GameObject [] Buttons;
    public GameObject AllBg;
    public GameObject BoxPanel;
    public GameObject Effect;
    public GameObject ParitcleEffect;

    /// <summary>
    /// Kept from Init and later passed to the upgrade list in AddUpGride.
    /// </summary>
    private net_pb.S2CBuildingInfo info;

    private GameObject AcademySkillListPrefab;

    /// <summary>
    /// Holds the skill items of both modes. Addchild fills it; the refresh, lookup and effect
    /// methods read it.
    /// </summary>
    private List<StrengthenSkillList> SkillsList = new List<StrengthenSkillList>();

    private QueueTimeBuildList QueueTimeBottom = null;

    private BuildingUpItemList UpGarade = null;

    /// <summary>
    /// Skill id to focus once the lists exist, where 0 means none. InitPosition sets it and
    /// InitPosition2 clears it.
    /// </summary>
    private int NeedBlinkID = 0;

    /// <summary>
    /// The last flag received from the ShowEffect event. SetSpecialEffect uses it to decide whether
    /// a skill's special effect may show.
    /// </summary>
    private bool ShowSpecialEffect = false;

    /// <summary>
    /// Holds a SkillTypeEnum value. Queue events only act while it is War or Develop.
    /// </summary>
    private int State = 0;

    void Awake() 
    {
        Effect.SetActive(false);
        // Loaded once here, because Addchild creates an instance of it for every matching skill
        // row.
        AcademySkillListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/LabImproved/StrengthenSkillList");
    }

    

    void ShowEffect(bool ifshow)
    {
        ShowSpecialEffect = ifshow;
        if(Effect != null)
        {
            Effect.SetActive(ifshow);
        }
        // Re-applies every skill's special effect using the new flag.
        SetSpecialEffect();
    }
    

    void Start()
    {
        // The order matters. ClickDevelopSkill fills SkillsList before InitPosition2 and
        // SetSpecialEffect read it.
        AddQueueTime();
        ClickDevelopSkill();
        InitPosition2();
        SetSpecialEffect();
    }

    void AddQueueTime()
    {
        // The bar is created once as a child of this object. Later calls only set it up again for
        // the science queue.
        if(QueueTimeBottom == null)
        {
            GameObject QueueTime = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeBottomUI");
            GameObject QueueTimeBtn = NGUITools.AddChild(this.gameObject, QueueTime);
            QueueTimeBottom = QueueTimeBtn.GetComponent<QueueTimeBuildList>();
            QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_SCIENCE);
        }
        else
        {
            QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_SCIENCE);
        }
    }

    void OnEnable() 
    {
        // Each handler added here is removed in OnDisable, so a disabled screen receives no
        // events.
        Singleton<Game>.Instance.AcademySkillUpdate += AcademySkillUpdate;
        Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += OnQueueTimeFinish;
        Singleton<Game>.Instance.ShowEffect += ShowEffect;
		
        Singleton<Game>.Instance.OnResourceUpdate += ResourceUpdate;
    }

    void OnDisable() 
    {
        Singleton<Game>.Instance.AcademySkillUpdate -= AcademySkillUpdate;
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish -= OnQueueTimeFinish;
        Singleton<Game>.Instance.ShowEffect -= ShowEffect;
        Singleton<Game>.Instance.OnResourceUpdate -= ResourceUpdate;
    }

    void QueueTimeUpdate(net_pb.PBQueueTimeInfo qInfo)
    {
        if(qInfo.type == (int)QueueTimeType.QUEUE_SCIENCE)
        {
            // In upgrade mode the queue change is ignored, so the upgrade panel keeps its layout.
            if(State == (int)SkillTypeEnum.Develop || State == (int)SkillTypeEnum.War)
            {
                SkillBottom.SetActive(false);
                AddQueueTime();
                Game.C2CGuide();
                SetSpecialEffect();
            }
		}        
    }

    void ResourceUpdate(int type)
    {
        foreach (StrengthenSkillList skill in SkillsList)
        {
            skill.panduanjiesuo();
        }
    }

    void OnQueueTimeFinish(QueueTimeType type)
    {
        if (type == QueueTimeType.QUEUE_SCIENCE)
        {
            if (State == (int)SkillTypeEnum.Develop || State == (int)SkillTypeEnum.War)
            {
                // When a science queue ends, the skill controls come back and the queue-time bar
                // closes.
                SkillBottom.SetActive(true);
                if (QueueTimeBottom != null)
                {
                    QueueTimeBottom.Close();
                }
                SetSpecialEffect();
            }
        }
    }

    void AcademySkillUpdate(int id)
    {
        foreach (StrengthenSkillList skill in SkillsList)
        {
            skill.panduanjiesuo();
        }
    }

	void Update () {
	
	}

    /// <summary>
    /// Adds a title bar for this building, then records the building type for the weak guide before
    /// opening it.
    /// </summary>
    public void Init(net_pb.S2CBuildingInfo info)
    {
        this.info = info;
        GameObject comtitle = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle");
        GameObject obj = NGUITools.AddChild(this.gameObject, comtitle);
        CommonUITitle comUI = obj.GetComponent<CommonUITitle>();
        comUI.Init(info);
        comUI.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("AcademyUI"));
        WorldUIMain.WeakGuideBuildingID = info.type;
        WorldUIMain.Instance.OpenWeakGuide();
    }

    /// <summary>
    /// Only records the id and calls Game.C2CShowEffect. The mode switch, scroll and highlight
    /// happen later in InitPosition2, which Start calls.
    /// </summary>
    public void InitPosition(int skillID)
    {
        NeedBlinkID = skillID;
        Game.C2CShowEffect(true);
    }

    public void InitPosition2()
    {
        if (NeedBlinkID != 0)
        {
            ExlRow row = ExlDataMgr.SkillType.GetRowById(NeedBlinkID);
            if (row != null)
            {
                // Switches to the skill's mode first, so its list exists and State matches before
                // ChangDragAmount uses it.
                if ((int)row.GetRowField(ExlField_SkillType.SkillType) == (int)SkillTypeEnum.War)
                {
                    ClickWarSkill();
                }
                else 
                {
                    ClickDevelopSkill();
                }
                string place = row.GetRowField(ExlField_SkillType.SkillPlace).ToString();
                string[] split = place.Split(new char[]{','});
                float PositionY = float.Parse(split[1]);
                ChangDragAmount(PositionY);
            }
            // The highlight is set even if the row lookup failed. The id is then cleared so the
            // focus happens only once.
            SetLightEffect(NeedBlinkID);
            NeedBlinkID = 0;
        }
    }

    public void ClickWarSkill()
    {
        ParitcleEffect.SetActive(true);
        State = (int)SkillTypeEnum.War;
        WarSkillPanel.gameObject.SetActive(true);
        DevelopSkillPanel.gameObject.SetActive(false);
        UpPanel.SetActive(false);
        BottomPanel.SetActive(true);
        WarSkillPic.SetActive(true);
        DevelopPic.SetActive(false);
        SkillBottom.SetActive(true);
        // The list is built only on the first visit. Later visits refresh the existing items
        // instead of adding copies to SkillsList.
        if (WarSkillParent.transform.childCount == 0)
        {
            Addchild(WarSkillPanel, WarSkillParent, (int)SkillTypeEnum.War);
        }
        else 
        {
            ReFreshSkill();
        }
        AddQueueTime();
        // Each mode gives state 0 to its own tab button and 1 to the other two. Here that is
        // Buttons[0], which also gets Set(true) below.
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[0]);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1]);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2]);
        Buttons[0].GetComponent<UIRadioButton>().Set(true);
        Buttons[1].GetComponent<UIRadioButton>().Set(false);
        AllBg.SetActive(true);
        // With no id, every skill highlight and the box panel are switched off.
        SetLightEffect();
        SetSpecialEffect();
        // A running science queue hides the skill controls so the queue-time bar can be seen.
        foreach (net_pb.PBQueueTimeInfo time in Game.QueTimeMgr.QueueTimeList)
        {
            if (time.type == (int)QueueTimeType.QUEUE_SCIENCE)
            {
                SkillBottom.SetActive(false);
                return;
            }
        }
        SkillBottom.SetActive(true);
    }

    public void ClickDevelopSkill()
    {
        ParitcleEffect.SetActive(true);
        State = (int)SkillTypeEnum.Develop;
        WarSkillPanel.gameObject.SetActive(false);
        DevelopSkillPanel.gameObject.SetActive(true);
        UpPanel.SetActive(false);
        BottomPanel.SetActive(true);
        WarSkillPic.SetActive(false);
        DevelopPic.SetActive(true);
        SkillBottom.SetActive(true);
        if (DevelopSkillParent.transform.childCount == 0)
        {
            Addchild(DevelopSkillPanel, DevelopSkillParent, (int)SkillTypeEnum.Develop);
        }
        else
        {
            ReFreshSkill();
        }
        AddQueueTime();
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0]);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[1]);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2]);
        Buttons[0].GetComponent<UIRadioButton>().Set(false);
        Buttons[1].GetComponent<UIRadioButton>().Set(true);
        AllBg.SetActive(true);
        SetLightEffect();
        SetSpecialEffect();

        foreach (net_pb.PBQueueTimeInfo time in Game.QueTimeMgr.QueueTimeList)
        {
            if (time.type == (int)QueueTimeType.QUEUE_SCIENCE)
            {
                SkillBottom.SetActive(false);
                return;
            }
        }
        SkillBottom.SetActive(true);

        // This is reached only when no science queue is running, because the loop above returns
        // early otherwise.
        Game.C2CGuide();

        Buttons[0].GetComponent<UIRadioButton>().Set(false);
    }

    void ReFreshSkill()
    {
       foreach (StrengthenSkillList skill in SkillsList)
       {
           skill.panduanjiesuo();
       }
    }

    public void ClickUpBtn()
    {
        // Upgrade mode hides the skill panels, bottom bar, highlights and queue-time bar. Setting
        // State to ChangeQueue makes the queue event handlers do nothing while here.
        ParitcleEffect.SetActive(false);
        State = (int)SkillTypeEnum.ChangeQueue;//升级界面
        WarSkillPanel.gameObject.SetActive(false);
        DevelopSkillPanel.gameObject.SetActive(false);
        UpPanel.SetActive(true);
        BottomPanel.SetActive(false);
        WarSkillPic.SetActive(false);
        DevelopPic.SetActive(false);
        SkillBottom.SetActive(false);
        // The upgrade list is created only when the panel has no children yet.
        if (UpPanel.transform.childCount == 0)
        {
            AddUpGride();
        }
        if (QueueTimeBottom != null)
        {
            QueueTimeBottom.Close();
        }
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0]);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1]);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[2]);
        AllBg.SetActive(false);
        SetLightEffect();
        WorldUIMain.Instance.HideWeakGuide();
    }

    void Addchild(UIScrollView scrowview, GameObject parent, int skilltype)
    {
        // Goes through the skill table rows and skips null ones. For each row of the requested
        // type it adds a list item named AcademySkill plus the skill id, links its drag to the
        // given scroll view, and registers it in SkillsList.
        for (int i = 0; i <= ExlDataMgr.SkillType.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.SkillType.GetRowByIndex(i);
            if (row != null && (int)row.GetRowField(ExlField_SkillType.SkillType) == skilltype)
            {
                int skillid = (int)row.GetRowField(ExlField_SkillType.SkillID);
                GameObject skillbtn = NGUITools.AddChild(parent, AcademySkillListPrefab);
                skillbtn.name = "AcademySkill"+row.GetRowField(ExlField_SkillType.SkillID).ToString();
                UIDragScrollView DragPanel = skillbtn.GetComponent<UIDragScrollView>();
                DragPanel.scrollView = scrowview;
                StrengthenSkillList list = skillbtn.GetComponent<StrengthenSkillList>();
                SkillsList.Add(list);
                list.InitAcademySkillList(this, row);
            }
        }

        // When a focus is pending, InitPosition2 positions the panel right after this call. So the
        // late reposition runs only when NeedBlinkID is 0, and only for the panel that is active.
        if(NeedBlinkID == 0)
        {
            if (WarSkillPanel.gameObject.activeSelf)
            {
                WarSkillPanel.RepositionLate();
            }
            if (DevelopSkillPanel.gameObject.activeSelf)
            {
                DevelopSkillPanel.RepositionLate();
            }
        }
    }

    void AddUpGride() 
    {
        if (UpGarade == null)
        {
            GameObject QueueTime = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList");
            GameObject QueueTimeBtn = NGUITools.AddChild(UpPanel, QueueTime);
            UpGarade = QueueTimeBtn.GetComponent<BuildingUpItemList>();
        }
        // Runs with the building info stored by Init, so Init must come before upgrade mode is
        // opened.
        UpGarade.Init(info, BuildingCreateOrUpgradeState.EUpgrade);
    }

    /// <summary>
    /// Linear search that returns the first item with the id, or null if there is none.
    /// </summary>
    public StrengthenSkillList GetSkill(int id)
    {
        foreach (StrengthenSkillList item in SkillsList)
        {
            if (item.SkillId == id)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Turns a row position into a panel offset, with row 1 at 0. War rows are 180 units apart and
    /// development rows 100. For example, war row 5 gives (5 - 1) * 180 = 720 and development row 3
    /// gives 200. Negative results are raised to 0, and large ones are capped by the checks below.
    /// </summary>
    public void ChangDragAmount(float PositionY)
    {
        if (State==(int)SkillTypeEnum.War)
        {
            float PositonY = (PositionY - 1) * 180;
            if (PositonY < 0)
            {
                PositonY = 0;
            }
            if (PositonY > 3215)
            {
                PositonY = 3125;
            }
            WarSkillPanel.gameObject.transform.localPosition = new Vector3(0, PositonY, 0);
        }
        else
        {
            float PositonY = (PositionY - 1) * 100;
            if (PositonY < 0)
            {
                PositonY = 0;
            }
            if (PositonY > 625)
            {
                PositonY = 615;
            }
            DevelopSkillPanel.gameObject.transform.localPosition = new Vector3(0, PositonY, 0);
        }
    }

    /// <summary>
    /// A press on the box panel clears every skill highlight.
    /// </summary>
    public void PressBoxPanel()
    {
        SetLightEffect();
    }

    /// <summary>
    /// The box panel is shown only when some item's SkillId matches id. With the default 0,
    /// everything ends up off unless an item has id 0.
    /// </summary>
    public void SetLightEffect(int id = 0)
    {
        BoxPanel.SetActive(false);
        foreach (StrengthenSkillList skills in SkillsList)
        {
            if (skills.SkillId == id)
            {
                skills.Effect.SetActive(true);
                BoxPanel.SetActive(true);
            }
            else
            {
                skills.Effect.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A skill's special effect shows only if QueueTimeUI.QueueTimeAcademyState is true for it and
    /// the last ShowEffect flag was true. A null item ends the loop and leaves the remaining items
    /// unchanged.
    /// </summary>
    void SetSpecialEffect()
    {
        foreach (StrengthenSkillList skills in SkillsList)
        {
            if (skills == null)
            {
                return;
            }
            if (QueueTimeUI.QueueTimeAcademyState(skills.SkillId, false))
            {
                if(ShowSpecialEffect)
                {
                    skills.SpecialEffect.SetActive(true);
                }
                else
                {
                    skills.SpecialEffect.SetActive(false);
                }
            }
            else
            {
                skills.SpecialEffect.SetActive(false);
            }
            
        }
    }

}
