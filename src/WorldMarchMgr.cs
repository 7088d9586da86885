using net_pb;
using UnityEngine;

/// <summary>
/// One march on the world map: where it stands on its way and where it goes, in map pixels,
/// from the march as the server last told it and the time since.
/// </summary>
public class WorldMarchMgr
{
    /// <summary>
    /// The march that the player picked last in the march list; 0 for none.
    /// </summary>
    public static long CurrentMarchID;

    public PBMarchInfo March;

    private float toldAt;

    public WorldMarchMgr(PBMarchInfo march)
    {
        March = march;
        toldAt = Time.time;
    }

    /// <summary>
    /// Where the march is (March.MarchState).
    /// </summary>
    public int marchState
    {
        get { return March.state; }
    }

    /// <summary>
    /// The pixel the march heads for.
    /// </summary>
    public Vector3 MarchGotoPosition
    {
        get
        {
            WorldUnit to = World.TransformLandToPixel(March.target.x, March.target.y);
            return new Vector3(to.x, to.y, 0f);
        }
    }

    /// <summary>
    /// The pixel the march stands at now, on the straight way from its origin to its target.
    /// </summary>
    public Vector3 MarchCurrPosition
    {
        get
        {
            WorldUnit from = World.TransformLandToPixel(March.origin.x, March.origin.y);
            float gone = March.curTime + (Time.time - toldAt);
            float part = March.targetTime <= 0f ? 1f : Mathf.Clamp01(gone / March.targetTime);
            return Vector3.Lerp(new Vector3(from.x, from.y, 0f), MarchGotoPosition, part);
        }
    }

    /// <summary>
    /// Straight-line distance between two map points.
    /// </summary>
    public static float GetDistance(Vector2 from, Vector2 to)
    {
        return ((Vector3)to - (Vector3)from).magnitude;
    }

    /// <summary>
    /// Seconds a march takes between two map points at a speed in map units a second.
    /// </summary>
    public static float GetMoveTotalTime(Vector2 from, Vector2 to, float speed)
    {
        return GetDistance(from, to) / speed;
    }
}
