using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// The world map: its land tiles, the marches seen on it and what the player picked on it.
/// Positions come in land coordinates (the server's tile x, y; one tile is one unit) and in
/// pixels on the map, an isometric grid whose tile (0, 0) is at pixel (0, 0): x runs to the
/// lower right, y to the lower left.
/// </summary>
public class World
{
    public static World Instance = new World();

    /// <summary>
    /// Width and height of one tile on the map, in pixels.
    /// </summary>
    public const int TileWidth = 128;
    public const int TileHeight = 64;

    public List<PBMarchInfo> CachedMarchList = new List<PBMarchInfo>();

    /// <summary>
    /// The loaded land tiles, by position (x * 10000 + y).
    /// </summary>
    public Dictionary<int, WorldLandData> LandDatas = new Dictionary<int, WorldLandData>();

    /// <summary>
    /// The king's role; 0 while the kingdom has none.
    /// </summary>
    public long KingRoleId;

    /// <summary>
    /// The marker the player clicked last, with its march or its pirate fleet (the other one null).
    /// </summary>
    public GameObject SelectedObj;
    public PBMarchInfo SelectedMarch;
    public S2CPirate SelectedPirate;

    /// <summary>
    /// A seen march of the type whose target is the tile (x, y), or null.
    /// </summary>
    public PBMarchInfo GetCachedMarchByIndex(int x, int y, int marchType)
    {
        return MyMarchListMgr.FindMarch(CachedMarchList, x, y, marchType);
    }

    /// <summary>
    /// The pixel at the centre of the land tile (x, y).
    /// </summary>
    public static WorldUnit TransformLandToPixel(int x, int y)
    {
        return new WorldUnit((x - y) * TileWidth / 2, -(x + y) * TileHeight / 2);
    }

    /// <summary>
    /// The tile under the pixel (x, y).
    /// </summary>
    public static WorldUnit TransfromPixelToUnit(float x, float y)
    {
        float right = x / (TileWidth / 2f);
        float down = -y / (TileHeight / 2f);
        return new WorldUnit(Mathf.RoundToInt((down + right) / 2f), Mathf.RoundToInt((down - right) / 2f));
    }

    public static float GetDistance(float x1, float y1, float x2, float y2)
    {
        return new Vector3(x2 - x1, y2 - y1, 0f).magnitude;
    }

    /// <summary>
    /// True when the loaded tile (x, y) is forest.
    /// </summary>
    public bool IsMyWorldLandInSenLin(int x, int y)
    {
        WorldLandData land;
        return LandDatas.TryGetValue(x * 10000 + y, out land) && land.landType == (byte)EditDropPageType.SenLin;
    }

    /// <summary>
    /// Name colour of a role on the map: the player's own in green, everyone else's in white.
    /// </summary>
    public Color GetWorldColor(long roleId)
    {
        if (roleId > 0 && roleId == Singleton<Game>.Instance.RoleId)
        {
            return Color.green;
        }
        return Color.white;
    }

    /// <summary>
    /// A march marker that has walked its whole route leaves the map.
    /// </summary>
    public void PlayOverMarchMgr(Component marker)
    {
        Object.Destroy(marker.gameObject);
    }

    /// <summary>
    /// The player picked a march marker.
    /// </summary>
    public void AddMarchInfoObj(GameObject obj, PBMarchInfo march)
    {
        SelectedObj = obj;
        SelectedMarch = march;
        SelectedPirate = null;
    }

    /// <summary>
    /// The player picked a pirate fleet.
    /// </summary>
    public void AddPVEAttackInfo(GameObject obj, S2CPirate pirate)
    {
        SelectedObj = obj;
        SelectedMarch = null;
        SelectedPirate = pirate;
    }
}
