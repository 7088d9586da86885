using UnityEngine;

/// <summary>
/// The details window of a watch tower entry: the fleets of the march seen, one
/// WatchTowerDetailTroop each (its carrier and its ships).
/// </summary>
public class WatchTowerDetail : MonoBehaviour
{
    public WatchTowerDetailTroop[] Troops = new WatchTowerDetailTroop[0];
}
