using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The city scene: the people walking in it, its camera zoom and what of it is in view.
/// </summary>
public class CityMainManager : MonoBehaviour
{
    public static CityMainManager Instance;

    public ScaleCameraView ScaleCameraView;

    /// <summary>
    /// Switches the city's labels and effects on while they are in view.
    /// </summary>
    public JudgeIfInViewCtrl _JudgeIfInViewCtrl;

    private static Dictionary<EWalkPeopleType, List<int>> peopleData = new Dictionary<EWalkPeopleType, List<int>>();

    /// <summary>
    /// The city's buildings by their ID, as they stand in the scene now.
    /// </summary>
    public Dictionary<int, CityBuildingMgr> BuildingList
    {
        get
        {
            Dictionary<int, CityBuildingMgr> list = new Dictionary<int, CityBuildingMgr>();
            foreach (CityBuildingMgr building in GetComponentsInChildren<CityBuildingMgr>(true))
            {
                list[building.ID] = building;
            }
            return list;
        }
    }

    private void Awake()
    {
        Instance = this;
        Singleton<Game>.Instance.MainCityDataEvt += InitBuildings;
    }

    private void OnDestroy()
    {
        Singleton<Game>.Instance.MainCityDataEvt -= InitBuildings;
    }

    /// <summary>
    /// The city's slots as the server sent them, each on the building object of its ID (the city
    /// may come before the scene does).
    /// </summary>
    private void Start()
    {
        InitBuildings();
    }

    /// <summary>
    /// Puts each slot of Game.CityMgr on the CityBuildingMgr of the same ID.
    /// </summary>
    private void InitBuildings()
    {
        if (Game.CityMgr == null)
        {
            return;
        }
        Dictionary<int, CityBuildingMgr> buildings = BuildingList;
        foreach (net_pb.S2CBuildingInfo info in Game.CityMgr.MainCityInfo.building_info)
        {
            CityBuildingMgr building;
            if (buildings.TryGetValue(info.id, out building))
            {
                building.Init(info);
            }
        }
    }

    /// <summary>
    /// The ids of the people of a type, or null when none are set.
    /// </summary>
    public static List<int> GetPeopleDataByType(EWalkPeopleType type)
    {
        List<int> people;
        peopleData.TryGetValue(type, out people);
        return people;
    }
}
