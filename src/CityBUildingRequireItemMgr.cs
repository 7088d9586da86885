/*
 * Shows one row of a build or upgrade requirement list and holds the shared requirement checks.
 * Each Init method on the row fills the label, icon and met/unmet mark for one kind of need:
 * building level, unlock or academy skill, queue slot, item count, resource amount, or a plain
 * reward line. Each also stores what was needed in instance fields. GetMoreRes later reads those
 * fields in a fixed priority order (NeedBuidingID, then isSkill, then needQueueTimeType, then
 * resType) to open the matching window. CityBuildNeedChecker holds static building, item,
 * resource, unlock, skill and build-queue tests plus gold-cost estimates, and CheckNeeds,
 * CheckBuildUpState and CheckBuildState combine them into a pass flag or a BuildUpState code. All
 * checks read live player state from the Game managers, so a result holds only for the moment it
 * was computed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using boomlagoon.JSON;
using net_pb;

/// <summary>
/// No Init method resets the routing fields (NeedBuidingID, isSkill, needQueueTimeType) to their
/// defaults, so an instance that is initialised a second time keeps any routing an earlier call
/// set, and GetMoreRes follows the highest-priority one.
/// </summary>
public class CityBUildingRequireItemMgr : MonoBehaviour  {

    /// <summary>
    /// Fixed pixel height that SetLogoSize gives the icon; the width is derived from it.
    /// </summary>
    private const float logoHeight = 50f;
    /// <summary>
    /// Sprite name put on gouchaSprite whenever a requirement is met.
    /// </summary>
    private const string gouStr = "TY-shengjitiaojia_lv";
    /// <summary>
    /// Sprite name put on gouchaSprite whenever a requirement is not met.
    /// </summary>
    private const string chaStr = "TY-shengjitiaojia_hong";

    public UILabel nameLabel;
    public UISprite gouchaSprite;
    public UISprite SpriteBg1;
    public UISprite SpriteBg2;

    public GameObject getMoreBtn;
    public UITexture logo;

    public UISprite BuildingKuang;
    public UISprite BgTitleSpr;

    /// <summary>
    /// Stays -1 until InitResoureceRequire stores the required amount.
    /// </summary>
    private int numCount = -1;
    /// <summary>
    /// resId and resCount cache InitItemRequire's arguments so ItemUpdate can redraw the row with
    /// the same values.
    /// </summary>
    private int resId;
    private int resCount;
    public bool isSkill = false;
    public int NeedBuidingID = 0;
    int NeedSkiillID = 0;
    /// <summary>
    /// Stays ENull until an item or resource Init runs; ENull matches no case in GetMoreRes's final
    /// switch.
    /// </summary>
    ResourceType resType = ResourceType.ENull;
    int _bagType;
    /// <summary>
    /// Static, so every row shares one value: the last InitItemRequire call across all rows sets 1
    /// when met and 2 when short.
    /// </summary>
    public  static int RewardCount;

    /// <summary>
    /// -1 means no queue requirement; 1 selects the building-queue branch of GetMoreRes, and other
    /// values are compared with QueueTimeType members.
    /// </summary>
    public int needQueueTimeType = -1;

    /// <summary>
    /// Decides whether an unmet item requirement offers the get-more button.
    /// </summary>
    bool _isBuildItem = true;

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    /// <summary>
    /// Redraws only RallyBook rows, re-using the cached arguments; isBuildItem is not passed, so
    /// the default true replaces any false stored earlier.
    /// </summary>
    void ItemUpdate(int itemid)
    {
        if (resType == ResourceType.RallyBook)
        {
            InitItemRequire(resId, resCount, resType, _bagType);
        }
    }

    /// <summary>
    /// Keeps the texture's aspect ratio at a 50-pixel height: a 200×100 texture gives width
    /// 50*200/100 = 100; fractional widths are truncated by the int cast.
    /// </summary>
    void SetLogoSize(UITexture logo)
    {
        float width = logoHeight * logo.mainTexture.width / logo.mainTexture.height;
        logo.height = (int)logoHeight;
        logo.width = (int)width;
    }

    /// <summary>
    /// Only types 0, 1 and 2 load an icon; any other type leaves the previous texture. The mark and
    /// get-more button are always hidden because a reward line has nothing to satisfy.
    /// </summary>
    public void InitReward(int type, string text)
    {
        nameLabel.text = text;
        if (type == 0)
        {
            logo.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/BoostsUp");
        }
        else if (type == 1)
        {
            logo.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/HeroXP");
        }
        else if (type == 2)
        {
            logo.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/WJ-Powericom");
        }
        gouchaSprite.gameObject.SetActive(false);
        getMoreBtn.SetActive(false);
        if (BuildingKuang != null)
        {
            BuildingKuang.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Green text with the met mark when CheckNeedBuilding passes. Otherwise the text is red, the
    /// get-more button shows, and NeedBuidingID is stored so GetMoreRes routes to OpenBuilding.
    /// </summary>
    public void InitBuildingRequire(int buildingID, int level)
    {
        ExlRow r = ExlDataMgr.Building.GetRowById(buildingID);
        string huanType = ExlDataMgr.GetTranslation((string)r.GetRowField(ExlField_Building.BuildingName));
        // Hidden first so only the unmet branch turns it back on.
        getMoreBtn.SetActive(false);
        if (CityBuildNeedChecker.CheckNeedBuilding(buildingID, level))
        {
            gouchaSprite.spriteName = gouStr;
            nameLabel.color = new Color(155f / 255f, 1f, 124f / 255f);
            nameLabel.text = huanType + " " + ExlDataMgr.GetText((int)ExlID_comdata.Level) + level;
        }
        else
        {
            gouchaSprite.spriteName = chaStr;
            nameLabel.color = new Color(1, 83f / 255f, 83f / 255f);
            nameLabel.text = huanType + " " + ExlDataMgr.GetText((int)ExlID_comdata.Level) + level;
            getMoreBtn.SetActive(true);
            NeedBuidingID = buildingID;
        }
        string iconRes = r.GetRowField(ExlField_Building.BuildingIcon).ToString();
        logo.mainTexture = GameAssetCache.LoadTexture(iconRes);
        if (BuildingKuang != null)
        {
            BuildingKuang.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Starts in the unmet state (red, unmet mark) and switches to met only when a matching entry
    /// is found; skillType 1 checks an unlock row, 2 an academy skill, and any other value changes
    /// only the mark, colour and frame.
    /// </summary>
    public void InitNeedSkill(int needSkillId, int needSkillLv, int skillType)
    {
        isSkill = true;
        NeedSkiillID = needSkillId;
        gouchaSprite.spriteName = chaStr;
        nameLabel.color = new Color(1, 83f / 255f, 83f / 255f);
        if (BuildingKuang != null)
        {
            BuildingKuang.gameObject.SetActive(false);
        }

        if (skillType == 1)
        {
            getMoreBtn.gameObject.SetActive(false);
            ExlRow unlockRow = ExlDataMgr.Unlock.GetRowById(needSkillId);
            string lvStr = string.Empty;

            // A level suffix is shown only for positive levels and is appended straight after the
            // name with no separator.
            if (needSkillLv > 0)
            {
                lvStr = needSkillLv.ToString();
            }

            if (unlockRow != null)
            {
                nameLabel.text = ExlDataMgr.GetTranslation(unlockRow.GetRowField(ExlField_Unlock.UnlockName).ToString())+lvStr;

                // UnlockType "1" is looked up among the troops in BarrackInfo; every other type is
                // looked up in the unlocked ship-weapon list, the same rule CheckNeedUnlock
                // applies.
                if (unlockRow.GetRowField(ExlField_Unlock.UnlockType).ToString() == "1")//兵种
                {
                    int troopId = int.Parse(unlockRow.GetRowField(ExlField_Unlock.SorWID).ToString());
                    foreach (S2CTroopInfo info in Game.BarrackMgr.BarrackInfo)
                    {
                        if (info.id == troopId)
                        {
                            gouchaSprite.spriteName = gouStr;
                            nameLabel.color = new Color(155f / 255f, 1f, 124f / 255f);
                        }
                    }
                }
                else
                {
                    int shipWeaponId = int.Parse(unlockRow.GetRowField(ExlField_Unlock.SorWID).ToString());
                    foreach (int _id in Game.WarshipAcademyMgr.UnlockShipWeaponList)
                    {
                        if (_id == shipWeaponId)
                        {
                            gouchaSprite.spriteName = gouStr;
                            nameLabel.color = new Color(155f / 255f, 1f, 124f / 255f);
                        }
                    }
                }
               
                logo.mainTexture = GameAssetCache.LoadTexture(unlockRow.GetRowField(ExlField_Unlock.Res).ToString());
            }
        }


        if (skillType == 2)
        {
            ExlRow skillRow = ExlDataMgr.SkillType.GetRowById(needSkillId);

            if (skillRow != null)
            {
                string lvStr = string.Empty;
                // -1 hides the level text, yet the comparison below still uses -1, so any learned
                // level passes: a skill at level 0 gives 0 >= -1, which counts as met.
                if (needSkillLv == -1)
                {
                    lvStr = string.Empty;
                }
                else
                {
                    lvStr = needSkillLv.ToString();
                }
                nameLabel.text = ExlDataMgr.GetTranslation(skillRow.GetRowField(ExlField_SkillType.SkillName).ToString()) + " " + ExlDataMgr.GetText((int)ExlID_comdata.Level) + lvStr;
                // Shown here and hidden again inside the loop only when the learned level reaches
                // needSkillLv.
                getMoreBtn.gameObject.SetActive(true);

                foreach (PBIntKeyValue info in Game.AcademyMgr.AcademySkillList)
                {
                    if (info.key == needSkillId)
                    {
                        if (info.value >= needSkillLv)
                        {
                            gouchaSprite.spriteName = gouStr;
                            nameLabel.color = new Color(155f / 255f, 1f, 124f / 255f);
                            getMoreBtn.gameObject.SetActive(false);
                        }
                    }
                }

                //头像
                logo.mainTexture = GameAssetCache.LoadTexture(skillRow.GetRowField(ExlField_SkillType.Res).ToString());
            }
        }
    }

    /// <summary>
    /// Always drawn as unmet with the get-more button; the stored type decides which speed-up
    /// window GetMoreRes opens, and the default 1 selects the building queue.
    /// </summary>
    public void InitQueueTimeRequire(PBQueueTimeInfo queueTimeInfo = null, int queuetimtType = 1)
    {
        needQueueTimeType = queuetimtType;
        getMoreBtn.gameObject.SetActive(true);
        gouchaSprite.spriteName = chaStr;
        logo.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/TY-jinzhi");
        nameLabel.text = ExlDataMgr.GetText((int)ExlID_comdata.QuqueTimeLimit);
        nameLabel.color = new Color(1, 83f / 255f, 83f / 255f);
        if (BuildingKuang != null)
        {
            BuildingKuang.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The cache fields are written before the row lookup, so when no item row exists the method
    /// returns with the cache updated but the visuals left as they were.
    /// </summary>
    public void InitItemRequire(int itemId, int count, ResourceType rType, int bagType = 0, bool isBuildItem = true)
    {
        resId = itemId;
        resCount = count;
        resType =rType;
        _bagType = bagType;
        _isBuildItem = isBuildItem;

        ExlRow r = ExlDataMgr.Item.GetRowById(itemId);
        if (r == null)
        {
            return;
        }
        string iconRes = r.GetRowField(ExlField_Item.Res).ToString();
        Texture texture = GameAssetCache.LoadTexture(iconRes);
        logo.mainTexture = texture;
        
        if (BuildingKuang != null)
        {
            BuildingKuang.gameObject.SetActive(false);
        }
        
        string huanType = ExlDataMgr.GetTranslation(r.GetRowField(ExlField_Item.ItemName).ToString());
        int itemOwnCount = 0;
     
        // Bag 0 counts city items; ShipItemType counts barrack items and caps the shown owned
        // number at the requirement, so owning 7 of 5 reads as 5/5. Other bag types leave the
        // label untouched and the owned count at 0.
        if (bagType == 0)
        {
            //城内道具
            itemOwnCount = Game.ItemsMgr.ItemOwnCount(itemId);
            nameLabel.text = huanType + " " + itemOwnCount.ToQianFenHaoString() + "/" + count.ToQianFenHaoString();
        }
        else if (bagType == ExlField_Item.ShipItemType)
        {

            //军团道具
            itemOwnCount = Game.BarrackMgr.ItemOwnCount(itemId);
            if (itemOwnCount >= count)
            {
                nameLabel.text = huanType + " " + count.ToQianFenHaoString() + "/" + count.ToQianFenHaoString();
            }
            else
            {
                nameLabel.text = huanType + " " + itemOwnCount.ToQianFenHaoString() + "/" + count.ToQianFenHaoString();    
            }
        }


        // A count of 0 or less always passes, since the owned count is never below 0 here.
        if (itemOwnCount >= count)
        {
            nameLabel.color = new Color(155f / 255f, 1f, 124f / 255f);
            gouchaSprite.spriteName = gouStr;
            gouchaSprite.gameObject.SetActive(true);
            getMoreBtn.gameObject.SetActive(false);
            RewardCount = 1;
        }
        else
        {
            nameLabel.color = new Color(1, 83f / 255f, 83f / 255f);
            gouchaSprite.spriteName = chaStr;
            gouchaSprite.gameObject.SetActive(true);

            // Non-build items show the unmet mark without a get-more button.
            if (_isBuildItem)
            {
                getMoreBtn.gameObject.SetActive(true);
            }
            else
            {
                getMoreBtn.gameObject.SetActive(false);
            }
     
            RewardCount = 2;
        }
    }

    /// <summary>
    /// Opens the window that helps satisfy this row, checking NeedBuidingID first, then isSkill,
    /// then needQueueTimeType, and finally resType.
    /// </summary>
    void GetMoreRes()
    {
        if (NeedBuidingID != 0)
        {
            OpenBuilding();            
        }
        else if (isSkill)
        {
            // Every city building of type 6 is handled in turn. A locked one (unlock 0) pushes
            // message -120014; an unlocked one opens the lab panel and scrolls it to NeedSkiillID.
            foreach (S2CBuildingInfo info in Game.CityMgr.MainCityInfo.building_info)
            {
                if (info.type == 6)
                {
                    if (info.unlock == 0)
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage(-120014, false);
                    }
                    else
                    {
                        GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/LabImproved/LabImprovedUI");
                        if (go == null)
                        {
                            return;
                        }

                        go.GetComponent<StrengthenAcademyUI>().Init(info);
                        go.GetComponent<StrengthenAcademyUI>().InitPosition(NeedSkiillID);
                    }                    
                    
                }
            }
        }
        else if(needQueueTimeType ==1)
        {
            //城建队列
            List < PBQueueTimeInfo > CityInfo = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING);
            // One active building-queue entry is sped up directly. With two, the entry whose total
            // duration (endTime - beginTime) is shorter is chosen, ties going to the first; for
            // 600 vs 300 seconds the second is used. Other counts open nothing.
            if (CityInfo != null)
            {
                if (CityInfo.Count == 1)
                {
                    GameObject go = WorldUIMain.Instance.OpenUIWindow("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
                    if (go == null)
                    {
                        return;
                    }
                    
                    QueueTimeSpeedUp scp = go.GetComponent<QueueTimeSpeedUp>();
                    scp.InitQueueSpeedUp(CityInfo[0].type, CityInfo[0].index);
                }
                else if (CityInfo.Count == 2)
                {
                    GameObject go = WorldUIMain.Instance.OpenUIWindow ("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
					if(go == null)
					{
						return;
					}

                    int firstTime = CityInfo[0].endTime - CityInfo[0].beginTime;
                    int secondTime = CityInfo[1].endTime - CityInfo[1].beginTime; ;
                    if (firstTime <= secondTime)
                    {
                        QueueTimeSpeedUp scp = go.GetComponent<QueueTimeSpeedUp>();
                        // The CityJianGold argument travels as a string and is parsed to int for
                        // the speed-up window.
                        scp.InitQueueSpeedUp(CityInfo[0].type, CityInfo[0].index, int.Parse(CityInfo[0].args.values[ExlData_args.CityJianGold]));
                    }
                    else
                    {
                        QueueTimeSpeedUp scp = go.GetComponent<QueueTimeSpeedUp>(); ;
                        scp.InitQueueSpeedUp(CityInfo[1].type, CityInfo[1].index, int.Parse(CityInfo[1].args.values[ExlData_args.CityJianGold]));
                    }
                }
            }
        }
        else if (needQueueTimeType == (int)QueueTimeType.QUEUE_BBSHIP)
        {
            //战列舰
            PBQueueTimeInfo CityInfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BBSHIP);
            // Each ship queue type has one entry, fetched by type and passed to the same speed-up
            // window as the building queue.
            GameObject go = WorldUIMain.Instance.OpenUIWindow("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
                    if (go == null)
                    {
                        return;
                    }					
			QueueTimeSpeedUp scp = go.GetComponent<QueueTimeSpeedUp> ();
			scp.InitQueueSpeedUp (CityInfo.type,CityInfo.index);

        }
        else if (needQueueTimeType == (int)QueueTimeType.QUEUE_CCSHIP)
        {
            //航母
            PBQueueTimeInfo CityInfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_CCSHIP);
            GameObject go = WorldUIMain.Instance.OpenUIWindow("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
                    if (go == null)
                    {
                        return;
                    }					
			QueueTimeSpeedUp scp = go.GetComponent<QueueTimeSpeedUp> ();
			scp.InitQueueSpeedUp (CityInfo.type,CityInfo.index);
        }
        else if (needQueueTimeType == (int)QueueTimeType.QUEUE_DDSHIP)
        {

            PBQueueTimeInfo CityInfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_DDSHIP);
            GameObject go = WorldUIMain.Instance.OpenUIWindow("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
                    if (go == null)
                    {
                        return;
                    }
					
			QueueTimeSpeedUp scp = go.GetComponent<QueueTimeSpeedUp> ();
			scp.InitQueueSpeedUp (CityInfo.type,CityInfo.index);
        }
        else
        {
            // The item window opens before the switch, so a resType with no case, such as ENull,
            // gets the window without any init call.
            GameObject go = WorldUIMain.Instance.OpenUIWindow("Prefabs/Items/ItemCommon");
			if(go == null)
			{
				return;
			}
			ItemCommon mgr = go.GetComponent<ItemCommon>();
            switch (resType)
            {
                case ResourceType.ESilver:
                    mgr.InitItemResources(ItemBox.ResourcesSilver);
                    break;
                case ResourceType.EStone:
					mgr.InitItemResources(ItemBox.ResourcesStone);
                    break;
                case ResourceType.EWood:
					mgr.InitItemResources(ItemBox.ResourcesWood);
                    break;
                case ResourceType.RallyBook:
                    mgr.InitItemCommon(32, null);
                    break;
            }
        }
    }
    
    void OpenBuilding()
    {
        // Every open panel is closed and the land flag set before the view moves to the building;
        // the guide finger is hidden only when AjustQuest exists.
        WorldUIMain.Instance.CloseAllUIPanel();
        WorldUIMain.ClickGotoLand = true;
        if (AjustQuest.Instance != null)
        {
            AjustQuest.Instance.HideThisFinger();
        }
        // The view jumps to the needed building only when the city already has one.
        foreach (S2CBuildingInfo building in Game.CityMgr.MainCityInfo.building_info)
        {
            if (building.type == NeedBuidingID)
            {
                AjustQuest.Instance.GotoBuilding(NeedBuidingID);
                return;
            }
        }
        AjustQuest.Instance.GotoBuilding(NeedBuidingID);
    }

    /// <summary>
    /// Only silver, stone and wood are read; any other type keeps 0 owned and an empty icon path.
    /// The label reads owned/required, for example 1200 owned of 1500 is red with the get-more
    /// button.
    /// </summary>
    public void InitResoureceRequire(ResourceType type, int count)
    {
        numCount = count;

        long ownCount = 0;

        string iconRes = string.Empty;

        resType = type;
        switch (type)
        {
            case ResourceType.ESilver:
                ownCount = Game.LocalResMgr.GetLocalSilver();
                iconRes = "Textures/Item/ICON-DJ-you";
                break;
            case ResourceType.EStone:
                ownCount = Game.LocalResMgr.GetLocalStone();
                iconRes = "Textures/Item/ICON-DJ-shiyou";
                break;
            case ResourceType.EWood:
                ownCount = Game.LocalResMgr.GetLocalWood();
                iconRes = "Textures/Item/ICON-DJ-dianli";
                break;
        }

        nameLabel.text = ownCount.ToQianFenHaoString() + "/" + count.ToQianFenHaoString();

        //显示是否满足条件(绿色对勾)不(满足条件(红色十字))
        if (ownCount >= count)
        {
            nameLabel.color = new Color(155f / 255f, 1f, 124f / 255f);
            gouchaSprite.gameObject.transform.gameObject.SetActive(true);
            gouchaSprite.spriteName = gouStr;
            getMoreBtn.gameObject.SetActive(false);
        }
        else
        {
            nameLabel.color = new Color(1, 83f / 255f, 83f / 255f);
            gouchaSprite.gameObject.SetActive(true);
            gouchaSprite.spriteName = chaStr;
            getMoreBtn.gameObject.SetActive(true);
        }

        logo.mainTexture = GameAssetCache.LoadTexture(iconRes);
        if (BuildingKuang != null)
        {
            BuildingKuang.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Alternates row backgrounds: even indexes show SpriteBg2 and odd ones SpriteBg1; a negative
    /// odd index gives -1 % 2 == -1 and takes the odd branch. The increment changes only this
    /// call's copy of index.
    /// </summary>
    public void SetBgTitle(int index)
    {
        if (index % 2 == 0)
        {
            SpriteBg1.gameObject.SetActive(false);
            SpriteBg2.gameObject.SetActive(true);
        }
        else
        {
            SpriteBg1.gameObject.SetActive(true);
            SpriteBg2.gameObject.SetActive(false);
        }
        index++;
    }
}

/// <summary>
/// Stateless static helpers; every answer depends on the Game managers' state at call time.
/// </summary>
public class CityBuildNeedChecker
{
    /// <summary>
    /// Stops at the first failed check in the order building, item, stone, wood, silver, and
    /// returns true only when all five pass.
    /// </summary>
    public static bool CheckNeeds(ExlRow line)
    {
        int id = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedBuilding);
        int lv = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedBuildingLv);
        if (!CheckNeedBuilding(id,lv))
        {
            return false;
        }
        int itemId = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedItem);
        int itemCount = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedItemNum);
        if (!CheckNeedItem(itemId, itemCount))
        {
            return false;
        }

        int stoneCount = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_2);
        if (!CheckNeedResource(ResourceType.EStone, stoneCount))
        {
            return false;
        }
        int woodCount = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_1);
        if (!CheckNeedResource(ResourceType.EWood,woodCount))
        {
            return false;
        }
        int silverCount = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_3);
        if (!CheckNeedResource(ResourceType.ESilver, silverCount))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 检查建造类升级条件--资源,建筑物
    /// </summary>
    /// <param name="line"></param>
    /// <param name="upgradeDataName"></param>
    /// <returns></returns>
    public static int CheckBuildUpState(ExlRow line, string upgradeDataName)
    {
        // A null row yields 0. A building or item shortfall yields NeedBuilding before the queue
        // and resources are looked at.
        if (line == null)
        {
            return 0;
        }
        //需求建筑物
        int id = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedBuilding);
        int lv = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedBuildingLv);
        if (!CheckNeedBuilding(id, lv))
        {
			return (int)BuildUpState.NeedBuilding;
        }

        int itemId = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedItem);
        int itemCount = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedItemNum);
        if (!CheckNeedItem(itemId, itemCount))
        {
			return (int)BuildUpState.NeedBuilding;
        }

        // All three resources are tested even after one fails, so resourceState is false if any is
        // short.
        bool queueState = CheckNeedQueueTime();

        bool resourceState = true;
        // NeedNum_1 is wood and NeedNum_2 stone, as in CheckNeeds.
        int woodCount = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_1);
        if (!CheckNeedResource(ResourceType.EWood,woodCount))
        {
            resourceState = false;
        }
        int stoneCount = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_2);
        if (!CheckNeedResource(ResourceType.EStone, stoneCount))
        {
            resourceState = false;
        }
        int SilverCount = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_3);
        if (!CheckNeedResource(ResourceType.ESilver, SilverCount))
        {
            resourceState = false;
        }

        // ResourceCanUpgrade needs enough resources and a false result from CheckNeedQueueTime. A
        // resource shortfall is reported whatever the queue state; NeedQueue is left when
        // resources suffice and the queue check returned true.
        if (resourceState && !queueState)
        {
			return (int)BuildUpState.ResourceCanUpgrade;
        }
        if (!resourceState)
        {
			return (int)BuildUpState.NeedResource;
        }
		return (int)BuildUpState.NeedQueue;
    }

    /// <summary>
    /// 检查建筑升级条件--资源，建筑物，道具，升级时间
    /// </summary>
    /// <param name="line"></param>
    /// <param name="upgradeDataName"></param>
    /// <returns></returns>
    public static int CheckBuildState(ExlRow line, string upgradeDataName)
    {
        //检查建造需求建筑
        int cityhallID = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_1);
        int cityhallLv = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_1_lv);
        // The two building requirements gate everything else: either one failing returns
        // NeedBuilding before queue, resources or items are checked.
        if (!CheckNeedBuilding(cityhallID, cityhallLv))
        {
			return (int)BuildUpState.NeedBuilding;
        }

        int id = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_2);
        int lv = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_2_lv);
        if (!CheckNeedBuilding(id, lv))
        {
			return (int)BuildUpState.NeedBuilding;
        }

        //检查队列  
        bool queueState = CheckNeedQueueTime();

        //检查资源
        bool resourceState = true;
        bool itemState = true;
        int woodCount = (int)line.GetRowField(ExlField_UpgradeCommon.NeedWood);
        if (!CheckNeedResource(ResourceType.EWood, woodCount))
        {
            resourceState = false;
        }
        int stoneCount = (int)line.GetRowField(ExlField_UpgradeCommon.NeedStone);
        if (!CheckNeedResource(ResourceType.EStone, stoneCount))
        {
            resourceState = false;
        }

        // Item costs are checked only when a cost table name is given. Its column ids for up to
        // three item slots are found by name and then read from line; a slot counts as short when
        // the gold needed is above 0 and its id is not -1.
        if (upgradeDataName != null)
        {
            ExlData costData = ExlDataMgr.GetDataByName(upgradeDataName);
            int firstItemIdFieldID = 0;
            int firstItemNumFieldID = 0;
            int secondItemIdFieldID = 0;
            int secondItemNumFieldID = 0;
            int thirdItemIdFieldID = 0;
            int thirdItemNumFieldID = 0;


            costData.GetFieldByName("NeedItemID_1", out firstItemIdFieldID);
            costData.GetFieldByName("NeedItemNum_1", out firstItemNumFieldID);
            costData.GetFieldByName("NeedItemID_2", out secondItemIdFieldID);
            costData.GetFieldByName("NeedItemNum_2", out secondItemNumFieldID);
            costData.GetFieldByName("NeedItemID_3", out thirdItemIdFieldID);
            costData.GetFieldByName("NeedItemNum_3", out thirdItemNumFieldID);

            int firstItemId = (int)line.GetRowField(firstItemIdFieldID);
            int firstItemCount = (int)line.GetRowField(firstItemNumFieldID);

            int secondItemId = (int)line.GetRowField(secondItemIdFieldID);
            int secondItemCount = (int)line.GetRowField(secondItemNumFieldID);

            int thirdItemId = (int)line.GetRowField(thirdItemIdFieldID);
            int thirdItemCount = (int)line.GetRowField(thirdItemNumFieldID);

            if (GetNeedItemGold(firstItemId, firstItemCount) > 0 && firstItemId != -1)
            {
                itemState = false;
            }
            if (GetNeedItemGold(secondItemId, secondItemCount) > 0 && secondItemId != -1)
            {
                itemState = false;
            }

            if (GetNeedItemGold(thirdItemId, thirdItemCount) > 0 && thirdItemId != -1)
            {
                itemState = false;
            }
        }

        // Same precedence as CheckBuildUpState: an item shortfall is reported only when resources
        // suffice and the queue check returned true, so ResourceCanUpgrade wins over a missing
        // item.
        if (resourceState && !queueState)
        {
			return (int)BuildUpState.ResourceCanUpgrade;
        }
        if (!resourceState)
        {
			return (int)BuildUpState.NeedResource;
        }
        if(!itemState)
        {
			return (int)BuildUpState.NeedGoldFixItem;
        }
		return (int)BuildUpState.NeedQueue;
    }
    //检查队列
    public static int GetNeedQueueTimeGold(S2CBuildingInfo info, ExlRow buildCommonLine = null)
    {
        // The cost is for the next level: the building's upgrade table is found through its
        // Building row, and row level + 1 is read.
        ExlRow buildRow = ExlDataMgr.Building.GetRowById(info.type);
        string buildupInfo = (string)buildRow.GetRowField(ExlField_Building.Upgrade);
        ExlData buildUP = ExlDataMgr.GetDataByName(buildupInfo);
        ExlRow upRow = buildUP.GetRowById(info.level + 1);

        int seconds = 0;
        // Time comes from the caller's row when given, otherwise from the next-level row,
        // otherwise it stays 0.
        if (buildCommonLine != null)
        {
            seconds = (int)buildCommonLine.GetRowField(ExlField_BuildingUpgradeCommon.OriginalTime);
        }
        else if(upRow != null)
        {
            seconds = (int)upRow.GetRowField(ExlField_BuildingUpgradeCommon.OriginalTime);
        }

        int val = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(BoostsBufferType.BUILDING_TIME_SECOND);

        // The boost is in ten-thousandths: a value of 3000 divides the time by 1.3, so 1300
        // seconds becomes 1000.
        seconds = (int)(seconds * 1f / (1f + val/10000f));
        int needGoldNum = 0;

        // Time within the VIP free allowance costs 1 gold; otherwise only the excess beyond the
        // allowance is priced, plus 1. With 300 free seconds, 1000 seconds costs the price of 700
        // seconds plus 1.
        if (seconds <= Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME))
        {
            needGoldNum = 1;
        }
        else
        {

            needGoldNum = (int)ExlField_ItemInstantCost.GetCostGold(CostTypes.TIME, seconds - Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME));

            needGoldNum += 1;
        }

        return needGoldNum;
    }
    //获取道具所需要金币
    public static int GetNeedItemGold(int itemId, int count)
    {
        //需要的道具数目
        int ownCount = Game.ItemsMgr.ItemOwnCount(itemId);
        // Gold equals shortfall times the unit cost: owning 2 of 5 charges 3 units; owning enough
        // gives 0.
        if (ownCount >= count)
        {
            return 0;
        }
        int needItemCount = count - ownCount;
        int needGoldNum = ExlField_Item.GetItemCost(itemId) * needItemCount;
        return needGoldNum;
    }
    //获取资源所需要金币
    public static int GetNeedResGold(ResourceType type, long count)
    {
        // Amounts come from ClientRoleInfo fields rather than LocalResMgr, which CheckNeedResource
        // uses. The shortfall is cast to int before pricing, and any other type costs 0.
        switch (type)
        {
            case ResourceType.ESilver:
                {
                long ownCount = Singleton<Game>.Instance.ClientRoleInfo.uranium;
                    if (ownCount < count)
                    {
                        int needItemCount = (int)(count - ownCount);

                        int needGoldNum = (int)ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, needItemCount);

                        return needGoldNum;
                    }
                }
                break;
            case ResourceType.EWood:
                {
                    long ownCount = Singleton<Game>.Instance.ClientRoleInfo.electric;
                    if (ownCount < count)
                    {
                        int needItemCount = (int)(count - ownCount);
                        int needGoldNum = (int)ExlField_ItemInstantCost.GetCostGold(CostTypes.WOOD, needItemCount);

                        return needGoldNum;
                    }
                }
                break;
            case ResourceType.EStone:
                {
                    long ownCount = Singleton<Game>.Instance.ClientRoleInfo.oil;
                    if (ownCount < count)
                    {
                        int needItemCount = (int)(count - ownCount);

                        int needGoldNum = (int)ExlField_ItemInstantCost.GetCostGold(CostTypes.STONE, needItemCount);

                        return needGoldNum;
                    }
                }
                break;
            
        }
        return 0;
    }
    //检查队列时间
    public static bool CheckNeedQueueTime()
    {
        // True with no active building-queue entries, and with one entry whose gate arg equals
        // ApproOpenGate, equals neither gate, or equals PreparOpenGate while ItemTime is later
        // than the current server second (milliseconds / 1000). False with more than one entry or
        // an expired PreparOpenGate.
        IList<PBQueueTimeInfo> queueTimeInfoList = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING);

        if (queueTimeInfoList.Count == 1)
        {
            if (int.Parse(queueTimeInfoList[0].args.values[ExlData_args.CityJianGold]) == (int)QueuTimeGates.ApproOpenGate)
            {
                return true;
            }
            else if (int.Parse(queueTimeInfoList[0].args.values[ExlData_args.CityJianGold]) == (int)QueuTimeGates.PreparOpenGate)
            {
                if (Game.QueTimeMgr.ItemTime > Game.GetServerTimeMs() / 1000)
                {
                    return true;
                }
                return false;
            }
        }
        else if (queueTimeInfoList.Count > 1)
        {
            return false;
        }

        //没满，有资源
        return true;
    }
    //检查建筑物
    public static bool CheckNeedBuilding(int buildingID, int buildingLV)
    {
        // -1 means no building requirement.
        if (buildingID == -1)
        {
            return true;
        }

        // Any one building of that type at or above the level passes: with a level 5 need and
        // buildings at 3 and 6, the second matches.
        foreach (S2CBuildingInfo build in Game.CityMgr.MainCityInfo.building_info)
        {
            if (build.type == buildingID 
                && build.level >= buildingLV)
            {
                return true;
            }
        }
        return false;
    }
    //检查资源
    public static bool CheckNeedResource(ResourceType type, long count)
    {
        long ownCount = 0;
        // A type outside these three keeps 0 owned, so it passes only for a count of 0 or less.
        switch (type)
        {
            case ResourceType.ESilver:
                ownCount = Game.LocalResMgr.GetLocalSilver();
                break;
            case ResourceType.EWood:
                ownCount = Game.LocalResMgr.GetLocalWood();
                break;
            case ResourceType.EStone:
                ownCount = Game.LocalResMgr.GetLocalStone();
                break;
        }

        if (ownCount < count)
        {
            return false;
        }
        return true;
    }
    //检查解锁需求
    public static bool CheckNeedUnlock(int needId)
    {
        // A missing unlock row returns false; otherwise UnlockType "1" searches troops and every
        // other type searches unlocked ship weapons.
        ExlRow unlockRow = ExlDataMgr.Unlock.GetRowById(needId);

        if (unlockRow != null)
        {
            if (unlockRow.GetRowField(ExlField_Unlock.UnlockType).ToString() == "1")
            {
                int troopId = int.Parse(unlockRow.GetRowField(ExlField_Unlock.SorWID).ToString());

                foreach (S2CTroopInfo info in Game.BarrackMgr.BarrackInfo)
                {
                    if (info.id == troopId)
                    {
                        return true;
                    }
                }
            }
            else
            {
                int shipWeaponId = int.Parse(unlockRow.GetRowField(ExlField_Unlock.SorWID).ToString());

                foreach (int _id in Game.WarshipAcademyMgr.UnlockShipWeaponList)
                {
                    if (_id == shipWeaponId)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    //检查技能需求
    public static bool CheckNeedSkill(int needId, int needLv)
    {
        // False when the skill row is missing, the skill is not learned, or its learned level is
        // below needLv.
        ExlRow skillRow = ExlDataMgr.SkillType.GetRowById(needId);
        
        if (skillRow != null)
        {
           
            foreach (PBIntKeyValue info in Game.AcademyMgr.AcademySkillList)
            {
                if (info.key == needId)
                {
                    if (info.value >= needLv)
                    {

                        return true;
                    }
                }
            }
        }

        return false;
    }
    //检查道具
    public static bool CheckNeedItem(int needId, int count, int bagType = 0)
    {
        // Bag types other than 0 and ShipItemType count as owning 0, so they pass only for a count
        // of 0 or less.
        int ownCount = 0;
        if (bagType == 0)
        {
            ownCount = Game.ItemsMgr.ItemOwnCount(needId);
        }
        else if (bagType == ExlField_Item.ShipItemType)
        {
            ownCount = Game.BarrackMgr.ItemOwnCount(needId);
        }

        if (ownCount >= count)
        {
            return true;
        }
        
        return false;
    }
}
