using System.Collections.Generic;
using net_pb;

/// <summary>
/// The player's own marches.
/// </summary>
public class MyMarchListMgr
{
    public List<PBMarchInfo> MarchList = new List<PBMarchInfo>();

    /// <summary>
    /// The player's marches to battle (attacks and rallies), by the formation that went.
    /// </summary>
    public Dictionary<int, PBMarchInfo> MyBattleMarchInfoList = new Dictionary<int, PBMarchInfo>();

    /// <summary>
    /// What the watch tower sees: marches towards the player and trackings.
    /// </summary>
    public List<S2CWatchInfo> WatchTowerInfoList = new List<S2CWatchInfo>();

    /// <summary>
    /// The ships of the type that are out on the player's marches (in the formations that went).
    /// </summary>
    public int GetMarchShipNumById(int shipId)
    {
        int count = 0;
        foreach (PBMarchInfo march in MarchList)
        {
            S2CWarShipFormation formation = Game.DockMgr.GetFormation(march.formationId);
            if (formation == null)
            {
                continue;
            }
            foreach (S2CGridWarShip ship in formation.ship)
            {
                if (ship.warShipId == shipId)
                {
                    count += ship.num;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// The watch tower's entry with the id and type, or null.
    /// </summary>
    public S2CWatchInfo GetWatchTowerInfoByIdAndType(long id, int type)
    {
        foreach (S2CWatchInfo watch in WatchTowerInfoList)
        {
            if (watch.id == id && watch.type == type)
            {
                return watch;
            }
        }
        return null;
    }

    /// <summary>
    /// Takes a watch tower entry that came, or the news of one that changed (its times), into the
    /// entry already held, which open windows read.
    /// </summary>
    public void UpdateWatchTowerInfo(S2CWatchInfo watch)
    {
        S2CWatchInfo known = GetWatchTowerInfoByIdAndType(watch.id, watch.type);
        if (known == null)
        {
            WatchTowerInfoList.Add(watch);
            return;
        }
        known.hint = watch.hint;
        known.track = watch.track;
    }

    /// <summary>
    /// The player's march of the type whose target is the tile (x, y), or null.
    /// </summary>
    public PBMarchInfo GetBattleMarchByIndex(int x, int y, int marchType)
    {
        return FindMarch(MarchList, x, y, marchType);
    }

    /// <summary>
    /// The player's first march of the type (9 carries wounded ships home), or null.
    /// </summary>
    public PBMarchInfo GetBattleMarchByMarchType(int marchType)
    {
        foreach (PBMarchInfo march in MarchList)
        {
            if (march.marchType == marchType)
            {
                return march;
            }
        }
        return null;
    }

    /// <summary>
    /// The player's first march of the type whose target (byTarget true) or origin (false) is
    /// the tile (x, y), or null.
    /// </summary>
    public PBMarchInfo GetBattleMarchByMarchType(int x, int y, int marchType, bool byTarget)
    {
        foreach (PBMarchInfo march in MarchList)
        {
            PBPoint point = byTarget ? march.target : march.origin;
            if (march.marchType == marchType && point != null && point.x == x && point.y == y)
            {
                return march;
            }
        }
        return null;
    }

    /// <summary>
    /// The player's march with the id, or null.
    /// </summary>
    public PBMarchInfo GetBattleMarchById(long marchId)
    {
        foreach (PBMarchInfo march in MarchList)
        {
            if (march.marchId == marchId)
            {
                return march;
            }
        }
        return null;
    }

    /// <summary>
    /// The id of the player's march that is at or on its way to the tile (x, y) and not already
    /// going home (the one a retreat calls back); -1 when there is none.
    /// </summary>
    public int GetBattleMarchIdByIndex(int x, int y)
    {
        foreach (PBMarchInfo march in MarchList)
        {
            if (march.target != null && march.target.x == x && march.target.y == y
                && march.state != (int)MarchState.MARCH_STATE_RETREAT)
            {
                return (int)march.marchId;
            }
        }
        return -1;
    }

    /// <summary>
    /// The city may move only while none of the player's marches is out.
    /// </summary>
    public bool CanTeleport()
    {
        return MarchList.Count == 0;
    }

    /// <summary>
    /// The player's march against pirates (march types 20, 21 and 22), whose times the boost
    /// list shows as the pirate-attack boost; null when none is out.
    /// </summary>
    public PBMarchInfo GetPirateAttackMarch()
    {
        foreach (PBMarchInfo march in MarchList)
        {
            if (march.marchType == 20 || march.marchType == 21 || march.marchType == 22)
            {
                return march;
            }
        }
        return null;
    }

    /// <summary>
    /// True while a rally that the player started (a rally attack or rally warrior march) has not
    /// turned home; a player may run one rally at a time.
    /// </summary>
    public bool HaveRally()
    {
        foreach (PBMarchInfo march in MarchList)
        {
            if ((march.marchType == (int)EWorldMarchType.RALLY_ATTACK || march.marchType == (int)EWorldMarchType.RALLY_WARRIOR)
                && march.state != (int)MarchState.MARCH_STATE_RETREAT)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True while one of the player's marches has the alliance's tower as its target (the tower
    /// may not move then). False outside an alliance or while the alliance has no tower.
    /// </summary>
    public bool IfHaveAllianceMarch()
    {
        if (Game.AlliancesMgr == null || !Game.AlliancesMgr.AllianceState)
        {
            return false;
        }
        PBPoint tower = Game.AlliancesMgr.AllianceInfo.towerPoint;
        if (tower == null)
        {
            return false;
        }
        foreach (PBMarchInfo march in MarchList)
        {
            if (march.target != null && march.target.x == tower.x && march.target.y == tower.y)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True while one of the player's marches (going or coming back) has a mini wonder as its
    /// target: a tile that the world map knows as RESTYPE_LITTLEWONDER.
    /// </summary>
    public bool IfHaveWonderMarch()
    {
        foreach (PBMarchInfo march in MarchList)
        {
            if (march.target == null)
            {
                continue;
            }
            WorldLandData land = World.Instance.GetWorldLandData(march.target.x, march.target.y);
            if (land != null && land.res != null && land.res.type == (int)WorldResType.RESTYPE_LITTLEWONDER)
            {
                return true;
            }
        }
        return false;
    }

    public static PBMarchInfo FindMarch(List<PBMarchInfo> marches, int x, int y, int marchType)
    {
        foreach (PBMarchInfo march in marches)
        {
            if (march.target.x == x && march.target.y == y && march.marchType == marchType)
            {
                return march;
            }
        }
        return null;
    }
}
