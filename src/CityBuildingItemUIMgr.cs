/*
 * Fills one row of the build list for a building type: name and detail text with type-specific
 * colours, an icon pair, and a layout that shows the requirement label only when the level-1 wood,
 * stone or silver needs are not met. Init reads the building's upgrade table and passes its row 1
 * to CheckNeeds, then sizes the icon with SetLogoSize as its last step.
 */
using UnityEngine;

public class CityBuildingItemUIMgr : MonoBehaviour 
{
    private const int logoWidth = 130;
    public UILabel nameLabel;
    public UILabel detailLabel;
    public UILabel requirementLabel;
    public UITexture Icon;
    public UITexture TypeIcon;

    public void Init(BuildingInfo info)
    {
        nameLabel.text = info.BuildingName;
        detailLabel.text = info.DetailString;
        ShowTextColor(info.BuildingType);
        int buildingType = info.BuildingType;
        ExlData exlData_building = ExlDataMgr.Building;
        ExlRow exlRow_building = exlData_building.GetRowById(buildingType);
        string upDataName = string.Empty;
        if (exlRow_building != null)
        {
            upDataName = (string)exlRow_building.GetRowField(ExlField_Building.Upgrade);
        }
        ExlData buildingUpgradeCommonData = ExlDataMgr.GetDataByName(upDataName);
        // Row 1 holds the needs for a level-0 building, the same row the requirement screen reads
        // as level + 1.
        ExlRow buildingUpgradeCommonRow = buildingUpgradeCommonData.GetRowById(1);

        bool isMeetCondition = CheckNeeds(buildingUpgradeCommonRow);
        // When needs are unmet, both labels move up 5 units to leave room for the requirement
        // label; otherwise they sit lower and the label is hidden.
        if (!isMeetCondition)
        {
            nameLabel.transform.localPosition = new Vector3(-90, 35, 0);
            detailLabel.transform.localPosition = new Vector3(-90, 18, 0);
            requirementLabel.gameObject.SetActive(true);
        }
        else
        {
            nameLabel.transform.localPosition = new Vector3(-90, 30, 0);
            detailLabel.transform.localPosition = new Vector3(-90, 13, 0);
            requirementLabel.gameObject.SetActive(false);
        }

        // Only these three types swap textures; other types keep the prefab's textures, and
        // SetLogoSize still runs on Icon.
        if (info.BuildingType == (int)FixedCityBuildingType.ENuclear)
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(@"Textures/City/BuildingIcon/Nuclear");
            TypeIcon.mainTexture = GameAssetCache.LoadTexture(@"Textures/CommonIcons/ZY-uranium");
        }
        else if (info.BuildingType == (int)FixedCityBuildingType.EOil)
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(@"Textures/City/BuildingIcon/Oil");
            TypeIcon.mainTexture = GameAssetCache.LoadTexture(@"Textures/CommonIcons/ZY-oil");
        }
        else if (info.BuildingType == (int)FixedCityBuildingType.EElectricity)
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(@"Textures/City/BuildingIcon/Electricity");
            TypeIcon.mainTexture = GameAssetCache.LoadTexture(@"Textures/CommonIcons/ZY-electric");
        }
        SetLogoSize(Icon);
    }

    private void ShowTextColor(int type)
    {
        switch (type)
        {
            case 10:
                nameLabel.color = new Color(226.0f/255,194.0f/255,97.0f/255) ;
                detailLabel.color = new Color(156.0f/255,127.0f/255,72.0f/255);
                break;
            //石油
            case 11:
                nameLabel.color = new Color(75.0f/255,182.0f/255,241.0f/255);
                detailLabel.color = new Color(70.0f/255,113.0f/255,125.0f/255);
                break;
            //绿电
            case 12:
                nameLabel.color = new Color(142.0f/255,232.0f/255,1);
                detailLabel.color = new Color(206f/255,252f/255,1);
                break;
            default:

                break;
        }
    }

    private void SetLogoSize(UITexture logo)
    {
        // The float cast keeps the aspect ratio exact before truncation: a 260×200 texture gives
        // 130 × 200 / 260 = 100 pixels high.
        float logoHeight = (float)logoWidth * logo.mainTexture.height / logo.mainTexture.width;
        logo.height = (int)logoHeight;
        logo.width = logoWidth;
    }

    public static bool CheckNeeds(ExlRow line)
    {
        // Checks the three level-1 costs in the order wood, stone, silver. A zero cost is skipped,
        // and the first resource the checker rejects returns false without checking the rest.
        int wood = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_1);
        if (wood != 0)
        {
            if (!CityBuildNeedChecker.CheckNeedResource(ResourceType.EWood, wood))
            {
                return false;
            }
        }
        int stone = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_2);
        if (stone != 0)
        {
            if (!CityBuildNeedChecker.CheckNeedResource(ResourceType.EStone, stone))
            {
                return false;
            }
        }
        int ore = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_3);
        if (ore != 0)
        {
            if (!CityBuildNeedChecker.CheckNeedResource(ResourceType.ESilver, ore))
            {
                return false;
            }
        }
        return true;
    }

}

/// <summary>
/// Plain data for one list entry, built by CityBuildingListUIMgr.Initial and passed to Init and to
/// the requirement window.
/// </summary>
public class BuildingInfo
{
    public int BuildingType;
    public string BuildingName;
    public string DetailString;
    /// <summary>
    /// Allowed count minus the count already built; entries at 0 or below get no row.
    /// </summary>
    public int BuildingNumLeft;
}
