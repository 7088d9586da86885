using UnityEngine;

/// <summary>
/// Moves one march on the world map.
/// </summary>
public class WorldMarchMgr
{
    /// <summary>
    /// Straight-line distance between two map points.
    /// </summary>
    public static float GetDistance(Vector2 from, Vector2 to)
    {
        return ((Vector3)to - (Vector3)from).magnitude;
    }
}
