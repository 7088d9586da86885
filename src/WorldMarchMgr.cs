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
    /// True while the march is on its way: out to its tile, or back home; otherwise it stands on
    /// its tile (fighting or gathering there).
    /// </summary>
    public bool Moving
    {
        get { return March.state == (int)Constants.MARCH_STATE.RUNNING || Returning; }
    }

    private bool Returning
    {
        get { return March.state == (int)Constants.MARCH_STATE.RETURN; }
    }

    /// <summary>
    /// The pixel where the march set out on this way: its city on the way out, its tile on the way
    /// back.
    /// </summary>
    public Vector3 MarchFromPosition
    {
        get { return Pixel(Returning ? March.target : March.origin); }
    }

    /// <summary>
    /// The pixel the march heads for: its tile, or its city once it turns back.
    /// </summary>
    public Vector3 MarchGotoPosition
    {
        get { return Pixel(Returning ? March.origin : March.target); }
    }

    /// <summary>
    /// The pixel the march stands at now: on the straight way while it moves, else on its tile.
    /// </summary>
    public Vector3 MarchCurrPosition
    {
        get
        {
            if (!Moving)
            {
                return MarchGotoPosition;
            }
            float gone = March.curTime + (Time.time - toldAt);
            float part = March.targetTime <= 0f ? 1f : Mathf.Clamp01(gone / March.targetTime);
            return Vector3.Lerp(MarchFromPosition, MarchGotoPosition, part);
        }
    }

    private static Vector3 Pixel(PBPoint land)
    {
        WorldUnit pixel = World.TransformLandToPixel(land.x, land.y);
        return new Vector3(pixel.x, pixel.y, 0f);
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
