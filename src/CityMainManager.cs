using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The city scene: the people walking in it.
/// </summary>
public class CityMainManager : MonoBehaviour
{
    public static CityMainManager Instance;

    private static Dictionary<EWalkPeopleType, List<int>> peopleData = new Dictionary<EWalkPeopleType, List<int>>();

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
