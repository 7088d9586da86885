/*
 * Plain data holder pairing a prefab with a string of animation ids.
 */
using UnityEngine;

public class CityBuildingItem
{
    public GameObject Prefab;
    public string AnimIds;
}
