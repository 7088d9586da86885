/*
 * Builds the scrolling list of buildings that can go on one land plot. Initial records the plot,
 * counts existing buildings by type, reads the plot's allowed building ids from the space-type
 * table and fills BuildingNumberList. CreateUI then makes a row for each entry that has any count
 * left. childrenList stays index-aligned with BuildingNumberList, with null for hidden entries, so
 * BuildingItemSelected can map a clicked row back to its BuildingInfo and open the requirement
 * window for an empty level-0 building.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class CityBuildingListUIMgr : MonoBehaviour {

    public int LandID;
    public int SpaceType;
    public GameObject grid;
    /// <summary>
    /// Naming counter for rows. It only grows, including across CreateUI calls, so row names stay
    /// distinct.
    /// </summary>
    private int index = 0;
    public List<BuildingInfo> BuildingNumberList = new List<BuildingInfo>();
    /// <summary>
    /// Building type mapped to the number of buildings of that type already in the main city;
    /// rebuilt by CalculateCurrentBuildingNumber.
    /// </summary>
    Dictionary<int, int> CurrentBuildingNumberDict = new Dictionary<int, int>();
    List<GameObject> childrenList = new List<GameObject>();
    
    void Start()
    {
        grid.transform.parent.GetComponent<UIScrollView>().RepositionLate();
    }

    void CalculateCurrentBuildingNumber()
    {
        // Clearing first stops repeated Initial calls from adding to old counts; with no city
        // info, every type counts as 0 built.
        CurrentBuildingNumberDict.Clear();
        S2CMainCityInfo mainCityInfo = Game.CityMgr.MainCityInfo;
        if (mainCityInfo != null)
        {
            for (int i = 0; i < mainCityInfo.building_info.Count; i++)
            {
                S2CBuildingInfo info = mainCityInfo.building_info[i];
                int buildNum = 0;
                // Remove then Add with the old count + 1 acts as an increment: types 5, 5, 7 give
                // {5: 2, 7: 1}.
                if (CurrentBuildingNumberDict.TryGetValue(info.type, out buildNum))
                {
                    CurrentBuildingNumberDict.Remove(info.type);
                }
                CurrentBuildingNumberDict.Add(info.type, buildNum + 1);
            }
        }
    }

    public void Initial(int type,int landID)
    {
        SpaceType = type;
        LandID = landID;
        CalculateCurrentBuildingNumber();

        BuildingNumberList.Clear();
        ExlData exlData_citySpaceType = ExlDataMgr.CitySpaceType;
        ExlRow exlRow_citySpaceType = exlData_citySpaceType.GetRowById(SpaceType);
        object canBuildingID = string.Empty;
        if (exlRow_citySpaceType != null)
        {
            canBuildingID = exlRow_citySpaceType.GetRowField(ExlField_CitySpaceType.CanBuildingID);
        }

        string buildStrs = (string)canBuildingID;
        // CanBuildingID is a comma-separated id list; for example "3,4" yields ids 3 and 4 in that
        // order.
        string[] buildIDs = buildStrs.Split(',');
        ExlData exlData_Building = ExlDataMgr.Building;
        for (int i = 0; i < buildIDs.Length; i++)
        {
            int buildId = int.Parse(buildIDs[i]);
            ExlRow exlRow_Building = exlData_Building.GetRowById(buildId);
      
            BuildingInfo info = new BuildingInfo();
            info.BuildingType = buildId;
            int textInt = (int)exlRow_Building.GetRowField(ExlField_Building.BuildingTip);
            // -1 marks a building with no tip text.
            if (textInt != -1)
            {
                info.DetailString = ExlDataMgr.GetText(textInt);
            }
            else
            {
                info.DetailString = string.Empty;
            }
            info.BuildingName = ExlDataMgr.GetTranslation((string)exlRow_Building.GetRowField(ExlField_Building.BuildingName));
            int buildNum = (int)exlRow_Building.GetRowField(ExlField_Building.BuildingNum);
            int currentBuildingNum = 0;
            // For example, BuildingNum 3 with 1 built leaves 2; types not in the city count as 0.
            CurrentBuildingNumberDict.TryGetValue(buildId, out currentBuildingNum);
            int buildingNumLeft = buildNum - currentBuildingNum;//剩余可造建筑
            info.BuildingNumLeft = buildingNumLeft;
            BuildingNumberList.Add(info);
        }
        
        CreateUI();

    }


    /// <summary>
    /// Returns false when the building type has no row; otherwise it checks the needs in row 1 of
    /// its upgrade table.
    /// </summary>
    bool IsCanBuild(BuildingInfo info)
    {
        ExlRow exlRow_building = ExlDataMgr.Building.GetRowById(info.BuildingType);
        if (exlRow_building == null)
        {
            return false;
        }
        string upDataName = (string)exlRow_building.GetRowField(ExlField_Building.Upgrade);
        ExlData buildingUpgradeCommonData = ExlDataMgr.GetDataByName(upDataName);
        ExlRow buildingUpgradeCommonRow = buildingUpgradeCommonData.GetRowById(1);

        return CityBuildNeedChecker.CheckNeeds(buildingUpgradeCommonRow);
    }

    /// <summary>
    /// Comparison for List.Sort that orders by BuildingType descending, so 12 comes before 10.
    /// </summary>
    int SortList(BuildingInfo info1,BuildingInfo info2)
    {
        if (info1.BuildingType > info2.BuildingType)
        {
            return -1;
        }
        else if (info1.BuildingType < info2.BuildingType)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    void CreateUI()
    {
        // Old rows are destroyed before rebuilding; null placeholders are skipped.
        for (int i = 0; i < childrenList.Count; i++)
        {
            if (childrenList[i] != null)
            {
                Destroy(childrenList[i]);
            }
        }
        childrenList.Clear();
        GameObject item = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingItem");
        UIGrid uiGrid = grid.GetComponent<UIGrid>();
        for (int i = 0; i < BuildingNumberList.Count; i++)
        {
            BuildingInfo info = BuildingNumberList[i];
            // Entries with nothing left get a null placeholder instead of a row, which keeps the
            // index alignment that BuildingItemSelected relies on.
            if (info.BuildingNumLeft > 0)
            {
                GameObject obj = uiGrid.AddChild(item);
                obj.name = item.name + index;
                obj.GetComponent<CityBuildingItemUIMgr>().Init(info);
                // UIButtonMessage calls BuildingItemSelected on this object by name, so renaming
                // that method breaks clicks.
                obj.GetComponent<UIButtonMessage>().target = gameObject;
                obj.GetComponent<UIButtonMessage>().functionName = "BuildingItemSelected";
                obj.GetComponent<UIDragScrollView>().scrollView = gameObject.GetComponent<UIScrollView>();
                childrenList.Add(obj);
                index++;
            }
            else
            {
                childrenList.Add(null);
            }
        }
        gameObject.GetComponentInChildren<UIScrollView>().ResetPosition();
    }

    void BuildingItemSelected(GameObject sender)
    {
        // Finds the clicked row's index and reads the BuildingInfo at the same index.
        for (int i = 0; i < childrenList.Count; i++)
        {
            if (childrenList[i] == sender)
            {
                BuildingInfo info = BuildingNumberList[i];
                // The window receives an empty level-0 building of the chosen type on this plot,
                // in ENormal state.
                S2CBuildingInfo b_info = new S2CBuildingInfo() ;
                b_info.id = LandID;
                b_info.level = 0;
                b_info.type = info.BuildingType;
                b_info.is_empty = true;
                b_info.state = (int)Queue_Cmd.ENew;
                GameObject go =WorldUIMain.Instance.OpenUIWindow("Prefabs/CityUI/BuildingRequirementUI ");
                if (go == null)
                {
                    return;
                }
                go.GetComponent<BuildRequirementUI>().Init(b_info, BuildingCreateOrUpgradeState.ENormal, info);
                return;
            }
        }
    }

    public void CloseWindow()
    {
        WorldUIMain.Instance.CloseUIWindow();
    }
}
