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
