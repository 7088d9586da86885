/*
 * Drives the build or upgrade panel for one building. Init stores the building and mode, fills the
 * icon, boosted time and level slider from the game tables, then sets which buttons are enabled
 * from a state code and the shared RewardCount. The left button spends gold, with a confirmation
 * when a role flag is set, and sends opt_type 1. The right button sends opt_type 0 only while the
 * shared CanClickUpgradeBtn flag allows it, then clears that flag. While enabled, the panel
 * listens for building-queue completion so it can reshow its buttons and re-initialise through
 * BuildingUpItemList.
 */
using System;
using UnityEngine;
using net_pb;
/// <summary>
/// Picks the message the buttons send: ENormal sends C2SBuild, EUpgrade sends C2SUpgrade. It also
/// picks the right button's text in Init.
/// </summary>
public enum BuildingCreateOrUpgradeState
{
    ENormal=0,//正常建造状态
    EUpgrade=1,//升级状态
}

public class CommonBuildingUpUIMgr : MonoBehaviour
{
    public  UIButton leftBtnObj = null;           // 左按钮对象
    public  UILabel leftBtnLabel = null;        // 左按钮标签
    public  UILabel leftBtnGlodNumLab = null;        // 左按钮标签
    public  UISprite leftBtnGlodSpr = null;
    public  UISprite leftBtnGlodBgSpr = null;
    public  UIButton rightBtnObj = null;          // 右按钮对象
    public  UILabel rightBtnLabel = null;       // 右按钮标签
    public UITexture Icon;
    public UISlider Slider;
    public UILabel LevelLab;
    public UILabel  OriginalTime;
    public UILabel RealTime;
    public UILabel  GoldLab;
    public UISprite leftBG;
    public UISprite rightBG;
    public UISprite timeIcon;
    public GameObject TimeObj;
    public UILabel OriginalTimeLab;
    public UILabel RealTimeLab;

    private int golds = 0;                      // 所需要的金币
    /// <summary>
    /// Boosted upgrade time from SetSlideChedule, shown in RealTime and passed to AddBuildingQueue.
    /// </summary>
    private int iRealTime = 0;
    /// <summary>
    /// Set by Init. Until then QueueTimeRefresh and RefreshInfo return without doing anything.
    /// </summary>
    private S2CBuildingInfo mInfo = null;
    private BuildingCreateOrUpgradeState mState;
    int GoldCost = 0;

    void  Awake() {
    }

	
	void  Start() {
        
    }
    /// <summary>
    /// Max-level view: hides both buttons and the real-time label. The right label is still set to
    /// text 1113 in grey.
    /// </summary>
    public void InitByBuildingMaxLev(S2CBuildingInfo info)
    {
        SetBuildingStateByMaxLev(info);
    }
    void SetButtonPos()
    {
        // Each call adds one more unit of local z to these three sprites, so repeated calls keep
        // moving them.
        timeIcon.transform.localPosition = new Vector3(timeIcon.transform.localPosition.x, timeIcon.transform.localPosition.y, timeIcon.transform.localPosition.z + 1);
        leftBtnGlodBgSpr.transform.localPosition = new Vector3(leftBtnGlodBgSpr.transform.localPosition.x, leftBtnGlodBgSpr.transform.localPosition.y, leftBtnGlodBgSpr.transform.localPosition.z + 1);
        leftBtnGlodSpr.transform.localPosition = new Vector3(leftBtnGlodSpr.transform.localPosition.x, leftBtnGlodSpr.transform.localPosition.y, leftBtnGlodSpr.transform.localPosition.z + 1);
    }
    void SetBuildingStateByMaxLev(S2CBuildingInfo info)
    {
        rightBtnLabel.text = ExlDataMgr.GetText(1113);
        rightBtnLabel.color = new Color(142f / 255, 142f / 255, 142f / 255);
        rightBtnObj.gameObject.SetActive(false);
        leftBtnObj.gameObject.SetActive(false);
        RealTime.gameObject.SetActive(false);
    }
    void SetSlideChedule(S2CBuildingInfo info)
    {
        // Does nothing for a null building.
        if (info == null)
            return;
        int buildingLevel = info.level;
        // The target is the next level, capped by config arg 11. With a cap of 25, level 10 gives
        // 11, and level 25 stays at 25.
        if (buildingLevel >= int.Parse(ExlField_GameConfig.GetArg1(11)))
        {
            buildingLevel = int.Parse(ExlField_GameConfig.GetArg1(11));
        }
        else
        {
            buildingLevel++;
        }
        ExlRow build_info = ExlDataMgr.Building.GetRowById(info.type);
        string BuildingName = ExlDataMgr.GetTranslation((string)build_info.GetRowField(ExlField_Building.BuildingName));
        string UpgradeName = (string)build_info.GetRowField(ExlField_Building.Upgrade);
        ExlData upData = ExlDataMgr.GetDataByName(UpgradeName);
        ExlRow upRow = upData.GetRowById(buildingLevel);
        // If the upgrade table has no row for the target level, the icon, slider and level label
        // keep their old values.
        if (upRow == null)
        {
            return;
        }
        int originalTime = (int)upRow.GetRowField(ExlField_BuildingUpgradeCommon.OriginalTime);

        int percentage = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(1);
        // The boost is in ten-thousandths. For example, 3600 s with 2500 gives 3600 / 1.25 = 2880
        // s, and the fraction is truncated.
        iRealTime = (int)(originalTime * 1.0f / (1f + percentage / 10000.0f));
        RealTime.text = iRealTime.ToSmartTimeFormatString();
        string TextureName = build_info.GetRowField(ExlField_Building.BuildingIcon).ToString();
        Texture texture = GameAssetCache.LoadTexture(TextureName);
        int currentWidth = 146;
        // Keeps the icon's aspect ratio at width 146, so a 256x128 texture gives height 73. The
        // texture must load with a nonzero width.
        int currentHeight = currentWidth * texture.height / texture.width;
        if (Icon != null)
        {
            Icon.width = currentWidth;
            Icon.height = currentHeight;
            Icon.mainTexture = texture;
        }

        // The maximum level is the upgrade table's row count. The slider shows target/max, so 11
        // of 25 gives 0.44.
        int maxLevel = upData.GetRowCount();
        if (Slider != null)
        {          
            Slider.value = (float)buildingLevel / (float)maxLevel;
        }
        if (LevelLab != null)
        {
            LevelLab.text =buildingLevel.ToString()+"/"+maxLevel.ToString();
        }
    }
    void OnEnable()
    {
        // Subscribes only while enabled, and OnDisable removes it, so a hidden panel does not
        // react. Keep the two calls paired.
        Singleton<Game>.Instance.QueueTimeFinish += QueueTimeRefresh;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.QueueTimeFinish -= QueueTimeRefresh;
    }

    void QueueTimeRefresh(QueueTimeType type)
    {
        if (mInfo == null)
        {
            return;
        }
        // Only building-queue completions matter, and only when the tracked building's state is 1.
        // The panel then reshows its buttons, clears the list's queue flag and re-initialises.
        if (type == QueueTimeType.QUEUE_BUILDING)
        {
            if (mInfo.state == 1)
            {
                SetActive(true);
                BuildingUpItemList.CB.QueueTimeState = false;
                RefreshInfo();
            }
        }
    }

    private void RefreshInfo()
    {
        if (mInfo == null)
        {
            return;
        }

        S2CBuildingInfo info = mInfo;
        // Re-initialisation goes through the list and always uses upgrade mode, whatever mState
        // holds.
        BuildingUpItemList.CB.UpBuildingInit(mInfo, BuildingCreateOrUpgradeState.EUpgrade);
    }

    public void SetActiveState(int state)
    {
        // Only state 3 is handled: it enables both buttons with full colours. Any other value
        // changes nothing.
        if (state == 3)
        {
            leftBtnObj.isEnabled = true;
            rightBtnObj.isEnabled = true;
            leftBtnLabel.color = new Color(1f,1f,1f);
            leftBtnGlodNumLab.color = new Color(255/255f, 163/255f, 0/255f);
            leftBtnGlodSpr.color = Color.white;
            leftBtnGlodBgSpr.color = Color.white;
            rightBtnLabel.color = new Color(1f, 1f, 1f);
        }
    }

    public void Init(S2CBuildingInfo info,BuildingCreateOrUpgradeState uiState,int state,int gold)
    {
        mState = uiState;
        mInfo = info;
        SetSlideChedule(info);

        // State 0 disables and greys both buttons. States 1 and 2 enable only the left, gold,
        // button. State 3 enables both.
        if (state == 0)
        {
            leftBtnObj.isEnabled = false;
            rightBtnObj.isEnabled = false;
            leftBtnLabel.color = new Color(142f / 255, 142f / 255, 142f / 255);
            leftBtnGlodNumLab.color = new Color(142f / 255, 142f / 255, 142f / 255);
            leftBtnGlodSpr.color = Color.black;
            leftBtnGlodBgSpr.color = Color.black;
            rightBtnLabel.color = new Color(142f / 255, 142f / 255, 142f / 255);

        }
        else if (state == 1)
        {
            leftBtnObj.isEnabled = true;
            rightBtnObj.isEnabled = false;
            leftBtnLabel.color = new Color(1f, 1f, 1f);
            leftBtnGlodNumLab.color = new Color(255 / 255f, 163 / 255f, 0 / 255f);
            leftBtnGlodSpr.color = Color.white;
            leftBtnGlodBgSpr.color = Color.white;
            rightBtnLabel.color = new Color(142f / 255, 142f / 255, 142f / 255);
        }
        else if (state == 2)
        {
            leftBtnObj.isEnabled = true;
            rightBtnObj.isEnabled = false;
            leftBtnLabel.color = new Color(1f, 1f, 1f);
            leftBtnGlodNumLab.color = new Color(255 / 255f, 163 / 255f, 0 / 255f);
            leftBtnGlodSpr.color = Color.white;
            leftBtnGlodBgSpr.color = Color.white;
            rightBtnLabel.color = new Color(142f / 255, 142f / 255, 142f / 255);
        }
        else if (state == 3)
        {
            leftBtnObj.isEnabled = true;
            rightBtnObj.isEnabled = true;
            leftBtnLabel.color = new Color(1f, 1f, 1f);
            leftBtnGlodNumLab.color = new Color(255 / 255f, 163 / 255f, 0 / 255f);
            leftBtnGlodSpr.color = Color.white;
            leftBtnGlodBgSpr.color = Color.white;
            rightBtnLabel.color = new Color(1f, 1f, 1f);
        }
        // RewardCount overrides the right button after the state colours. A value of 1 keeps it
        // enabled only with state 3, and 2 forces it disabled and grey. It must be set before
        // Init.
        if (CityBUildingRequireItemMgr.RewardCount == 1)
        {
            if (state == 3)
            {
                rightBtnObj.isEnabled = true;
                rightBtnLabel.color = new Color(1f, 1f, 1f);
            }
        }
        else if (CityBUildingRequireItemMgr.RewardCount == 2) {
            rightBtnObj.isEnabled = false;
            rightBtnLabel.color = new Color(142f/255, 142f/255, 142f/255); 
        }
        // Reset so the override applies to this Init only.
        CityBUildingRequireItemMgr.RewardCount = 0;
        if (mState == BuildingCreateOrUpgradeState.ENormal)
        {
            if (rightBtnLabel != null)
            {
                // Text 2009 labels the build action. Upgrade mode uses text 1113.
                rightBtnLabel.text = ExlDataMgr.GetText(2009);
            }
        }
        else
        {
            if (rightBtnLabel != null)
            {            
                rightBtnLabel.text = ExlDataMgr.GetText(1113);
            }
        }
        golds = gold;
        GoldLab.text = GameCoinUtil.ToQianFenHaoString(gold);
        // GoldCost is the amount OnLeftButtonClick compares with the role's gold.
        GoldCost = gold;
    }

    void SetActive(bool state)
    {
        // Shows or hides the same three objects that the max-level view hides.
        leftBtnObj.gameObject.SetActive(state);
        rightBtnObj.gameObject.SetActive(state);
        RealTime.gameObject.SetActive(state);
    }

    void OnSpeedUp()
    {
        GameObject uiObj = WorldUIMain.Instance.OpenUIWindow("Prefabs/CityUI/BuildingSpeedUpUI", 0);
    }

    public void OnLeftButtonClick()
    {
        // With too little gold, message -10100 is pushed and nothing is sent.
        if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
            return;
        }
        // A nonzero role flag 209 asks for confirmation first, with text 222 formatted with the
        // cost. Confirming calls OnLeftButtonClick2, and otherwise it runs straight away.
        if (Singleton<Game>.Instance.RoleData[209] != 0)
        {
            MessageCase msgcase = new MessageCase();
            msgcase.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)), WorldUIMain.Instance.CenterCityUI, OnLeftButtonClick2, null, null, null);
        }
        else
        {
            OnLeftButtonClick2(null);
        }
    }
    public void OnLeftButtonClick2(System.Object obj)
    {
        
        if (mState == BuildingCreateOrUpgradeState.ENormal)//正常建造
        {
            // 发送创建
            C2SBuild build = new C2SBuild();
            // Needs Init to have run, since mInfo is read here. A build sends the building type
            // and land id; an upgrade sends only the land id.
            build.build_id = mInfo.type;
            build.land_id = mInfo.id;
            // opt_type 1 marks the gold-paid request. The right button sends 0.
            build.opt_type = 1;
            LittleLoading.Open(20f);
            GameSendMsg.SendC2SBuild(build);
            LittleLoading.Open(5f);
        }
        else if(mState == BuildingCreateOrUpgradeState.EUpgrade)//升级
        {
            // 发送升级
            C2SUpgrade upGrade = new C2SUpgrade();
            upGrade.land_id = mInfo.id;
            upGrade.opt_type = 1;
            LittleLoading.Open(20f);
            GameSendMsg.SendC2SUpgrade(upGrade);
            LittleLoading.Open(5f);
        }
    }

    public void OnRightButtonClick()
	{		
        // This flag is shared through BuildingUpItemList.CB and cleared after sending, so further
        // clicks send nothing until the flag is set true again.
        if (BuildingUpItemList.CB.CanClickUpgradeBtn)
        {
            if (mState == BuildingCreateOrUpgradeState.ENormal)//正常建造
            {
                // 发送创建
                C2SBuild build = new C2SBuild();
                build.build_id = mInfo.type;
                build.land_id = mInfo.id;
                build.opt_type = 0;//直接升级
                LittleLoading.Open(20f);
                GameSendMsg.SendC2SBuild(build);
            }
            else if (mState == BuildingCreateOrUpgradeState.EUpgrade)//升级
            {
                // 发送升级
                C2SUpgrade upGrade = new C2SUpgrade();
                upGrade.land_id = mInfo.id;
                upGrade.opt_type = 0;//直接升级
                LittleLoading.Open(20f);
                GameSendMsg.SendC2SUpgrade(upGrade);
                // When the client controls its own queue by level, the upgrade is queued locally
                // with the boosted time and the next level, so level 10 queues 11.
                if (Game.ClientControlMgr.IsSelfControlByLv())
                {
                    Game.ClientControlMgr.AddBuildingQueue(iRealTime, mInfo.id, mInfo.type, mInfo.level + 1);
                }
            }
        
            BuildingUpItemList.CB.CanClickUpgradeBtn = false;
        }
	}
}
