using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// The world map: its land tiles, the marches seen on it, what the player picked on it and the
/// view onto it. Positions come in land coordinates (the server's tile x, y), in units (the
/// map's tile indices; one tile is one unit, the same numbers as land), in view units (what the
/// player reads: counted from 1) and in pixels on the map, an isometric grid whose tile (0, 0)
/// is at pixel (0, 0): x runs to the lower right, y to the lower left.
/// </summary>
public class World
{
    public static World Instance = new World();

    /// <summary>
    /// Tiles along each side of the kingdom's map; the wonder stands in its middle.
    /// </summary>
    public const int WorldSize = 1200;

    /// <summary>
    /// Zoom of the view (the world camera's size): normal, and zoomed out for the small map.
    /// </summary>
    public const float DefaultScale = 1f;
    public const float SmallScale = 2f;

    /// <summary>
    /// Width and height of one tile on the map, in pixels.
    /// </summary>
    public const int TileWidth = 128;
    public const int TileHeight = 64;

    public List<PBMarchInfo> CachedMarchList = new List<PBMarchInfo>();

    /// <summary>
    /// The tile the player picked last, or null.
    /// </summary>
    public WorldLandData data;

    /// <summary>
    /// The map pixel in the middle of the view, the view's zoom, whether the map shows, whether the
    /// player may drag it, and the tile marked as picked by the last move.
    /// </summary>
    public Vector2 ViewCenter;
    public float Scale = DefaultScale;
    public bool Displayed;
    public bool DragEnabled = true;
    public WorldUnit SelectedUnit;

    private Dictionary<long, WorldMarchMgr> marchMgrs = new Dictionary<long, WorldMarchMgr>();

    /// <summary>
    /// The loaded land tiles, by position (x * 10000 + y).
    /// </summary>
    public Dictionary<int, WorldLandData> LandDatas = new Dictionary<int, WorldLandData>();

    /// <summary>
    /// The king's role; 0 while the kingdom has none.
    /// </summary>
    public long KingRoleId;

    /// <summary>
    /// The map object that holds the name plates and the pop-ups over tiles.
    /// </summary>
    public GameObject WorldNameParent;

    /// <summary>
    /// A seen march of the type whose target is the tile (x, y), or null.
    /// </summary>
    public PBMarchInfo GetCachedMarchByIndex(int x, int y, int marchType)
    {
        return MyMarchListMgr.FindMarch(CachedMarchList, x, y, marchType);
    }

    /// <summary>
    /// The kingdom (server) whose map this is.
    /// </summary>
    public int ServerId
    {
        get { return Singleton<Game>.Instance._ServerID; }
    }

    /// <summary>
    /// The tile with the wonder, in units.
    /// </summary>
    public static WorldUnit QijiPositionUnit
    {
        get { return new WorldUnit(WorldSize / 2, WorldSize / 2); }
    }

    public static WorldUnit TransformLandToUnit(int x, int y)
    {
        return new WorldUnit(x, y);
    }

    public static WorldUnit TransformUnitToLand(int x, int y)
    {
        return new WorldUnit(x, y);
    }

    public static WorldUnit TransformUnitToViewUnit(int x, int y)
    {
        return new WorldUnit(x + 1, y + 1);
    }

    public static WorldUnit TransformViewUnitToUnit(int x, int y)
    {
        return new WorldUnit(x - 1, y - 1);
    }

    public static WorldUnit TransformLandToViewUnit(int x, int y)
    {
        WorldUnit unit = TransformLandToUnit(x, y);
        return TransformUnitToViewUnit(unit.x, unit.y);
    }

    /// <summary>
    /// The land tile under the pixel (x, y).
    /// </summary>
    public static WorldUnit TransformPixelToLand(int x, int y)
    {
        WorldUnit unit = TransfromPixelToUnit(x, y);
        return TransformUnitToLand(unit.x, unit.y);
    }

    /// <summary>
    /// The loaded tile at the unit (x, y), or null.
    /// </summary>
    public WorldLandData GetWorldLandData(int x, int y)
    {
        WorldLandData land;
        LandDatas.TryGetValue(x * 10000 + y, out land);
        return land;
    }

    /// <summary>
    /// The march with the id among the player's marches and those seen on the map; null when
    /// there is none.
    /// </summary>
    public WorldMarchMgr GetWorldMarchMgr(long marchId)
    {
        PBMarchInfo march = Game.MyMarchListMgr.MarchList.Find(m => m.marchId == marchId) ?? CachedMarchList.Find(m => m.marchId == marchId);
        if (march == null)
        {
            marchMgrs.Remove(marchId);
            return null;
        }
        WorldMarchMgr mgr;
        if (!marchMgrs.TryGetValue(marchId, out mgr) || mgr.March != march)
        {
            mgr = new WorldMarchMgr(march);
            marchMgrs[marchId] = mgr;
        }
        return mgr;
    }

    /// <summary>
    /// Brings the map pixel (x, y) to the middle of the view. clamp keeps it on the map; select
    /// marks the tile there as picked; showPosition writes its coordinates on the bottom bar.
    /// smooth is kept for a view that glides; this one moves at once.
    /// </summary>
    public void GotoPixelPosition(float x, float y, bool smooth = true, bool clamp = true, bool select = true, bool showPosition = true)
    {
        WorldUnit unit = TransfromPixelToUnit(x, y);
        if (clamp && (unit.x < 0 || unit.y < 0 || unit.x >= WorldSize || unit.y >= WorldSize))
        {
            unit = new WorldUnit(Mathf.Clamp(unit.x, 0, WorldSize - 1), Mathf.Clamp(unit.y, 0, WorldSize - 1));
            WorldUnit pixel = TransformLandToPixel(unit.x, unit.y);
            x = pixel.x;
            y = pixel.y;
        }
        ViewCenter = new Vector2(x, y);
        if (WorldInit.Instance != null && WorldInit.Instance.WorldCamera != null)
        {
            Transform cam = WorldInit.Instance.WorldCamera.transform;
            cam.localPosition = new Vector3(x, y, cam.localPosition.z);
        }
        if (select)
        {
            SelectedUnit = unit;
        }
        if (showPosition && WorldBottomCity.Instance != null)
        {
            WorldUnit view = TransformUnitToViewUnit(unit.x, unit.y);
            WorldBottomCity.Instance.SetWorldPosition(view.x, view.y);
        }
    }

    /// <summary>
    /// Brings the tile (x, y) in units to the middle of the view; while the map shows, the tiles
    /// around it are asked for.
    /// </summary>
    public void GotoPositionByUnit(int x, int y, bool smooth = true, bool select = true)
    {
        WorldUnit land = TransformUnitToLand(x, y);
        WorldUnit pixel = TransformLandToPixel(land.x, land.y);
        GotoPixelPosition(pixel.x, pixel.y, smooth, true, select, true);
        if (Displayed)
        {
            RequestLands();
        }
    }

    /// <summary>
    /// Brings the tile (x, y) in land coordinates to the middle of the view.
    /// </summary>
    public void GotoPositionByLand(int x, int y)
    {
        WorldUnit unit = TransformLandToUnit(x, y);
        GotoPositionByUnit(unit.x, unit.y);
    }

    /// <summary>
    /// Brings the player's city to the middle of the view.
    /// </summary>
    public void GotoMyPosition()
    {
        PBPoint point = Singleton<Game>.Instance.ClientRoleInfo.point;
        WorldUnit unit = TransformLandToUnit(point.x, point.y);
        GotoPositionByUnit(unit.x, unit.y);
    }

    /// <summary>
    /// Brings the wonder to the middle of the view.
    /// </summary>
    public void OnGotoQiji()
    {
        GotoPositionByUnit(QijiPositionUnit.x, QijiPositionUnit.y);
    }

    /// <summary>
    /// The map shows; the view starts on the player's city the first time; the tiles around the
    /// view are asked for again.
    /// </summary>
    public void DisplayWorld()
    {
        if (!Displayed)
        {
            Displayed = true;
            GotoMyPosition();
        }
        else
        {
            RequestLands();
        }
    }

    /// <summary>
    /// Tiles drawn in each direction from the tile in the middle of the view.
    /// </summary>
    public const int ViewRange = 2;

    /// <summary>
    /// The map objects that hold the drawn tiles and the player's marches, and the window of the
    /// tile picked last.
    /// </summary>
    public GameObject LandParent;
    public GameObject MarchParent;
    public WorldResInfo ResInfo;

    /// <summary>
    /// Asks the server what stands on the tiles around the middle of the view; S2CRsses answers.
    /// </summary>
    public void RequestLands()
    {
        WorldUnit unit = TransfromPixelToUnit(ViewCenter.x, ViewCenter.y);
        WorldUnit land = TransformUnitToLand(unit.x, unit.y);
        GameSendMsg.C2SGetRsses(land.x, land.y, ViewRange);
    }

    /// <summary>
    /// What stands on one tile changed (S2CLandResChange): a drawn tile keeps it (type 0: nothing)
    /// and its name plate shows it.
    /// </summary>
    public void SetLand(PBRss rss)
    {
        WorldUnit unit = TransformLandToUnit(rss.point.x, rss.point.y);
        WorldLandData land = GetWorldLandData(unit.x, unit.y);
        if (land != null)
        {
            land.res = rss.type == 0 ? null : rss;
            if (land.worldLandObj != null)
            {
                land.worldLandObj.Init(land);
            }
        }
    }

    /// <summary>
    /// Draws the tiles of the server's answer: every tile of the asked square, with what stands on
    /// it (a tile the answer does not name is empty sea).
    /// </summary>
    public void SetLands(S2CRsses rsses)
    {
        if (WorldInit.Instance == null)
        {
            return;
        }
        WorldNameParent = WorldInit.Instance.MyWorldSceneMainObj;
        if (LandParent == null)
        {
            LandParent = new GameObject("Lands");
            LandParent.transform.parent = WorldNameParent.transform;
            LandParent.transform.localPosition = Vector3.zero;
            MarchParent = new GameObject("Marches");
            MarchParent.transform.parent = WorldNameParent.transform;
            MarchParent.transform.localPosition = Vector3.zero;
            Game.MyMarchListMgr.MarchList.ForEach(ShowMarch);
        }
        NGUITools.ClearChildren(LandParent.transform);
        LandDatas.Clear();
        GameObject prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/World/WorldLand", false, true, true);
        for (int y = rsses.y - rsses.range; y <= rsses.y + rsses.range; y++)
        {
            for (int x = rsses.x - rsses.range; x <= rsses.x + rsses.range; x++)
            {
                if (x < 0 || y < 0 || x >= WorldSize || y >= WorldSize)
                {
                    continue;
                }
                WorldUnit unit = TransformLandToUnit(x, y);
                WorldLandData land = new WorldLandData();
                land.xIndex = (short)unit.x;
                land.yIndex = (short)unit.y;
                land.landType = (byte)WorldLandType.LAND_TYPE_SNOW;
                land.res = rsses.rsses.Find(r => r.point.x == x && r.point.y == y);
                if (unit.x == QijiPositionUnit.x && unit.y == QijiPositionUnit.y)
                {
                    land.landType = 4;
                }
                GameObject go = NGUITools.AddChild(LandParent, prefab);
                go.name = "Land_" + x + "_" + y;
                WorldUnit pixel = TransformLandToPixel(x, y);
                go.transform.localPosition = new Vector3(pixel.x, pixel.y, 0f);
                land.worldLandObj = go.GetComponent<WorldLandObj>();
                land.worldLandObj.Init(land);
                LandDatas[unit.x * 10000 + unit.y] = land;
            }
        }
        ShowGuidePirate();
    }

    /// <summary>
    /// A running guide step that leads to a pirate (GuideDetail type 12) points at the pirate once
    /// the tiles around it are drawn.
    /// </summary>
    private static void ShowGuidePirate()
    {
        UIGuideMgr guide = UIGuideMgr.Instance;
        ExlRow step = guide == null ? null : ExlDataMgr.GuideDetail.GetRowById(guide.GuidetailID);
        if (step == null || !UIGuideMgr.gettype() || (int)step.GetRowField(ExlField_GuideDetail.DetailType) != 12)
        {
            return;
        }
        int reached;
        if (!Game.FreshmanGuideMgr.GuideProgress.TryGetValue(guide.GuideId, out reached) || reached != -1)
        {
            guide.DetailPirate();
        }
    }

    /// <summary>
    /// The player clicked a tile: a tile with something on it is asked of the server (its answer
    /// opens the tile's window), an empty tile's window opens at once.
    /// </summary>
    public void ClickLand(WorldLandData land)
    {
        data = land;
        WorldUnit point = TransformUnitToLand(land.xIndex, land.yIndex);
        if (MiracleInfo != null)
        {
            MiracleInfo.gameObject.SetActive(false);
        }
        if (land.res != null && land.res.type == 4)
        {
            // the wonder's own window, filled by the server's answer (S2CLandResChangeEvt)
            OpenMiracleInfo(land);
            LittleLoading.Open();
            GameSendMsg.C2SRssInfo(point.x, point.y);
        }
        else if (land.res != null)
        {
            LittleLoading.Open();
            GameSendMsg.C2SRssInfo(point.x, point.y);
        }
        else
        {
            OpenResInfo(land).InitResInfo(land, null);
        }
    }

    /// <summary>
    /// The wonder's window over the wonder's tile, made the first time.
    /// </summary>
    public WorldMiralceUI MiracleInfo;

    private void OpenMiracleInfo(WorldLandData land)
    {
        if (MiracleInfo == null)
        {
            GameObject holder = new GameObject("WorldMiralceUIPlace");
            holder.transform.parent = WorldNameParent.transform;
            GameObject go = NGUITools.AddChild(holder, (GameObject)GameAssetCache.LoadPrefab("Prefabs/Miracle/WorldMiralceUI", false, true, true));
            MiracleInfo = go.GetComponent<WorldMiralceUI>();
        }
        WorldUnit point = TransformUnitToLand(land.xIndex, land.yIndex);
        WorldUnit pixel = TransformLandToPixel(point.x, point.y);
        MiracleInfo.transform.parent.localPosition = new Vector3(pixel.x, pixel.y, 0f);
        MiracleInfo.gameObject.SetActive(true);
    }

    /// <summary>
    /// The tile window over the tile, made the first time and moved onto the tile after.
    /// </summary>
    private WorldResInfo OpenResInfo(WorldLandData land)
    {
        WorldUnit point = TransformUnitToLand(land.xIndex, land.yIndex);
        WorldUnit pixel = TransformLandToPixel(point.x, point.y);
        return OpenResInfo(new Vector3(pixel.x, pixel.y, 0f));
    }

    /// <summary>
    /// The tile window at the map pixel, made the first time.
    /// </summary>
    private WorldResInfo OpenResInfo(Vector3 pixel)
    {
        if (ResInfo == null)
        {
            GameObject holder = new GameObject("WorldResInfoPlace");
            holder.transform.parent = WorldNameParent.transform;
            GameObject go = NGUITools.AddChild(holder, (GameObject)GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldResInfo", false, true, true));
            ResInfo = go.GetComponent<WorldResInfo>();
        }
        ResInfo.transform.parent.localPosition = pixel;
        ResInfo.gameObject.SetActive(true);
        return ResInfo;
    }

    /// <summary>
    /// Zooms the view out for the small map.
    /// </summary>
    public void ScaleSmaller()
    {
        SetScale(SmallScale);
    }

    /// <summary>
    /// Puts the view back to its normal zoom.
    /// </summary>
    public void SetCameraSize()
    {
        SetScale(DefaultScale);
    }

    public void SetDragMove(bool enabled)
    {
        DragEnabled = enabled;
    }

    private void SetScale(float scale)
    {
        Scale = scale;
        if (WorldInit.Instance != null && WorldInit.Instance.WorldCamera != null)
        {
            WorldInit.Instance.WorldCamera.orthographicSize = scale;
        }
    }

    /// <summary>
    /// The server's answer about the tile picked: it is kept on the tile (and its name plate), and
    /// the tile's window opens over it: the wonder's with its holder, or the tile's own; on a
    /// pirate base the fleet picker opens.
    /// </summary>
    public void AddWorldRseInfoObj(WorldLandData land, PBRss res, S2CWonderInfo wonder = null)
    {
        land.res = res;
        if (land.worldLandObj != null)
        {
            land.worldLandObj.Init(land);
        }
        WorldResInfo info = OpenResInfo(land);
        if (wonder != null)
        {
            info.InitWonder(wonder);
        }
        else
        {
            info.InitResInfo(land, res);
        }
        if (wonder == null && res != null && res.type == (int)MapType.Pirate)
        {
            // a pirate base's window has no buttons (WorldResInfo.InitResInfo): the tap sends a
            // fleet against it, as WorldUIMain.OnWorldAttack lets type 11 through
            WorldUIMain.Instance.OnWorldAttack(res, land.xIndex, land.yIndex);
        }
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

    /// <summary>
    /// Straight distance between two points, in whole tiles (or pixels) cut off.
    /// </summary>
    public static int GetDistance(float x1, float y1, float x2, float y2)
    {
        return (int)new Vector3(x2 - x1, y2 - y1, 0f).magnitude;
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
    /// The markers of the player's marches on the map, by march id.
    /// </summary>
    private Dictionary<long, WorldMarchItem> marchItems = new Dictionary<long, WorldMarchItem>();

    /// <summary>
    /// Draws one of the player's marches (Game.S2CPlayerMarchChangeEvt) once the map is made: its
    /// marker goes from where the march is now to where it heads in the time left, or stands on
    /// its tile while it fights or gathers there; a march that is over leaves the map.
    /// </summary>
    public void ShowMarch(PBMarchInfo march)
    {
        if (MarchParent == null)
        {
            return;
        }
        WorldMarchItem item;
        marchItems.TryGetValue(march.marchId, out item);
        WorldMarchMgr mgr = GetWorldMarchMgr(march.marchId);
        if (mgr == null)
        {
            if (item != null)
            {
                PlayOverMarchMgr(item);
            }
            marchItems.Remove(march.marchId);
            return;
        }
        if (item == null)
        {
            item = NGUITools.AddChild(MarchParent, (GameObject)GameAssetCache.LoadPrefab("Prefabs/World/WorldMarchItem", false, true, true)).GetComponent<WorldMarchItem>();
            marchItems[march.marchId] = item;
        }
        Vector3 from = mgr.MarchFromPosition;
        Vector3 to = mgr.MarchGotoPosition;
        Vector3 way = to - from;
        float angle = Vector3.Angle(way, new Vector3(1f, 0f, 0f));
        float left = Mathf.Max(0.1f, march.targetTime - march.curTime);
        List<WorldMarchItemNode> route = new List<WorldMarchItemNode> { new WorldMarchItemNode(mgr.MarchCurrPosition, to, left) };
        item.Init(march, from, from, to, route, ExlField_Direction.GetRotation(way.y < 0 ? 360 - angle : angle));
    }

    /// <summary>
    /// A march marker that has walked its whole route leaves the map.
    /// </summary>
    public void PlayOverMarchMgr(Component marker)
    {
        Object.Destroy(marker.gameObject);
    }

    /// <summary>
    /// The player clicked a march's marker: the tile window opens over it for the march.
    /// </summary>
    public void AddMarchInfoObj(GameObject obj, PBMarchInfo march)
    {
        OpenResInfo(obj.transform.localPosition).StartInitMarch(march);
    }

    /// <summary>
    /// The player clicked a pirate fleet's marker: the tile window opens over it for the fleet.
    /// </summary>
    public void AddPVEAttackInfo(GameObject obj, S2CPirate pirate)
    {
        OpenResInfo(obj.transform.localPosition).StartInitPVEAttack(pirate);
    }
}
