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
