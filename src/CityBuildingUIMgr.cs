/*
 * Drives the header of the build or upgrade window. Awake adds the small title bar; Init then
 * fills the title, icon, base and boosted build time, level progress and gold, and sets the two
 * buttons from the requirement state and the static RewardCount. The stored info and mode decide
 * which request the buttons send: build requests in ENormal mode and upgrade requests in EUpgrade
 * mode, with opt_type 1 on the left and 0 on the right. UpgradeState is a static check that needs
 * no panel instance.
 */
using UnityEngine;
using net_pb;

public class CityBuildingUIMgr : MonoBehaviour {

    public UIImageButton leftBtnObj;
    public UIImageButton rightBtnObj;

    public UITexture Icon;
    public UISlider Slider;
    public UILabel LevelLab;
    public UILabel OriginalTime;
    public UILabel RealTime;
    public UILabel GoldLab;
    int golds;
    S2CBuildingInfo mInfo;

    BuildingCreateOrUpgradeState mState;

    CommonUITitleSmall CommonSmall;

    /// <summary>
    /// The title bar must exist before Init, which changes its title.
    /// </summary>
    void Awake()
    {
        UnityEngine.Object obj = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall");
        CommonSmall = NGUITools.AddChild(gameObject, (GameObject)obj).GetComponent<CommonUITitleSmall>();
        CommonSmall.Init("Building");
    }

    /// <summary>
    /// Only BOTH enables the buttons; other values leave them as they are.
    /// </summary>
    public void SetActiveState(int state)
    {
        if (state == (int)TodoCommanderUI.ACTIVETYPE.BOTH)
        {
            leftBtnObj.isEnabled = true;
            rightBtnObj.isEnabled = true;
        }
    }

    public void Init(S2CBuildingInfo info, BuildingCreateOrUpgradeState uiState, int state, int gold)
    {
        mState = uiState;
        mInfo = info;

        ExlRow exlRow_Building = ExlDataMgr.Building.GetRowById(info.type);
        string str2 = ExlDataMgr.GetTranslation((string)exlRow_Building.GetRowField(ExlField_Building.BuildingName));
        CommonSmall.ChangeTitle(str2);

        string upgradeFilename = (string)exlRow_Building.GetRowField(ExlField_Building.Upgrade);
        ExlData exlData_upgradeTable = ExlDataMgr.GetDataByName(upgradeFilename);
        ExlRow exlRow_upgradeTable = exlData_upgradeTable.GetRowById(info.level + 1);
        // With no next-level row the title is set, but the other fields and button states keep
        // their old values.
        if (exlRow_upgradeTable == null)
        {
            return;
        }
        int oneTime = (int)exlRow_upgradeTable.GetRowField(ExlField_UpgradeCommon.OriginalTime);
        //TroopSpeedBoost (RoleBoosts_ID=1)
        int pc = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)Achivement_Type.TroopSpeedBoost);

        // pc is in hundredths of a percent: a base of 600 with pc 2000 gives 600 / (1 + 0.2) =
        // 500, truncated to int.
        int tempTime = (int)(oneTime * 1.0f / (1.0f + pc / 10000.0f));
        OriginalTime.text = DateTimeExtend.ToSmartTimeFormatString(oneTime);
        RealTime.text = DateTimeExtend.ToSmartTimeFormatString(tempTime);

        string buildIconTexName = exlRow_Building.GetRowField(ExlField_Building.BuildingIcon).ToString();
        Texture tex = GameAssetCache.LoadTexture(buildIconTexName);
        int portraitWidth = 146;
        // Integer math scales the height to a width of 146: a 200×100 texture gives 146 × 100 /
        // 200 = 73.
        int potraitHeight = portraitWidth * tex.height / tex.width;
        Icon.width = portraitWidth;
        Icon.height = (int)potraitHeight;
        Icon.mainTexture = tex;
        int maxLevel = exlData_upgradeTable.GetRowCount();
        int lvl = (int)info.level;

        // Progress shows the level being built out of the table's row count: level 4 with 20 rows
        // gives 5/20 and a slider value of 0.25.
        Slider.value = (float)(lvl + 1) / maxLevel;
        LevelLab.text = (lvl+1).ToString() + "/" + maxLevel.ToString();
        // UP and DOWN both enable only the left button.
        if (state == (int)TodoCommanderUI.ACTIVETYPE.NONE)
        {
            leftBtnObj.isEnabled = false;
            rightBtnObj.isEnabled = false;
        }
        else if (state == (int)TodoCommanderUI.ACTIVETYPE.UP)
        {
            leftBtnObj.isEnabled = true;
            rightBtnObj.isEnabled = false;
        }
        else if (state == (int)TodoCommanderUI.ACTIVETYPE.DOWN)
        {
            leftBtnObj.isEnabled = true;
            rightBtnObj.isEnabled = false;
        }
        else if (state == (int)TodoCommanderUI.ACTIVETYPE.BOTH)
        {
            leftBtnObj.isEnabled = true;
            rightBtnObj.isEnabled = true;
        }
        // RewardCount can override the right button: 1 keeps it on under BOTH, and 2 turns it off.
        // It is reset to 0 here after being read.
        if (CityBUildingRequireItemMgr.RewardCount == 1)
        {
            if (state == (int)TodoCommanderUI.ACTIVETYPE.BOTH)
            {
                rightBtnObj.isEnabled = true;
                
            }
        }
        else if (CityBUildingRequireItemMgr.RewardCount == 2)
        {
            rightBtnObj.isEnabled = false;
        }
        CityBUildingRequireItemMgr.RewardCount = 0;
        // The right button's label changes only while it is active.
        if (mState == BuildingCreateOrUpgradeState.ENormal)
        {
            if (rightBtnObj.gameObject.activeSelf)
            {
                rightBtnObj.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(2009);
            }
        }
        else
        {
            if (rightBtnObj.gameObject.activeSelf)
            {
                rightBtnObj.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(1113);
            }
        }
        golds = gold;
        GoldLab.text = GameCoinUtil.ToQianFenHaoString(gold);
    }

    void OnSpeedUp()
    {
        WorldUIMain.Instance.OpenUIWindow("Prefabs/CityUI/BuildingSpeedUpUI");
    }

    public void OnLeftButtonClick()
    {
        // The left button sends opt_type 1 and opens LittleLoading with 5; modes other than
        // ENormal and EUpgrade send nothing.
        if(mState == BuildingCreateOrUpgradeState.ENormal)
        {
            C2SBuild msg = new C2SBuild();
            msg.build_id = mInfo.type;
            msg.land_id = mInfo.id;
            msg.opt_type = 1;
            GameSendMsg.SendC2SBuild(msg);
            LittleLoading.Open(5f);
        }
        else if(mState == BuildingCreateOrUpgradeState.EUpgrade)
        {
            C2SUpgrade msg = new C2SUpgrade();
            msg.land_id = mInfo.id;
            msg.opt_type = 1;
            GameSendMsg.SendC2SUpgrade(msg);
            LittleLoading.Open(5f);
        }
    }

   public void OnRightButtonClick()
   {
       // Sends the same requests with opt_type 0 and no loading overlay.
       if (mState == BuildingCreateOrUpgradeState.ENormal)
       {
           C2SBuild msg = new C2SBuild();
           msg.build_id = mInfo.type;
           msg.land_id = mInfo.id;
           msg.opt_type = 0;
           GameSendMsg.SendC2SBuild(msg);
       }
       else if (mState == BuildingCreateOrUpgradeState.EUpgrade)
       {
           C2SUpgrade msg = new C2SUpgrade();
           msg.land_id = mInfo.id;
           msg.opt_type = 0;
           GameSendMsg.SendC2SUpgrade(msg);
       }
   }

    /// <summary>
    /// Returns true only when the type has a row, its upgrade table name is not "0", its level is
    /// below the configured maximum, and CheckBuildUpState returns 3 for the next-level row.
    /// </summary>
    public static bool UpgradeState(S2CBuildingInfo info)
    {
        ExlRow exlRow_building = ExlDataMgr.Building.GetRowById(info.type);
        if (exlRow_building == null)
        {
            return false;
        }
        //升级表
        string filename = (string)exlRow_building.GetRowField(ExlField_Building.Upgrade);
        if (filename == "0")
        {
            return false;
        }
        ExlData exlData_upgradeTable = ExlDataMgr.GetDataByName(filename);
        string maxLevel = ExlField_GameConfig.GetArg1(11);
        if (info.level < int.Parse(maxLevel))//城堡最高等级
        {
            ExlRow exlRow_upgradeTable = exlData_upgradeTable.GetRowById(info.level + 1);

            // Called with this table's name right before the check reads its row.
            ExlField_BuildingUpgradeCommon.Init(filename);
            int state = CityBuildNeedChecker.CheckBuildUpState(exlRow_upgradeTable, filename);
            if (state == 3)
            {
                return true;
            }
            return false;
        }
        return false;
    }
    

}
