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
    /// Takes a watch tower entry that came or changed (same id and type replaced).
    /// </summary>
    public void UpdateWatchTowerInfo(S2CWatchInfo watch)
    {
        WatchTowerInfoList.RemoveAll(w => w.id == watch.id && w.type == watch.type);
        WatchTowerInfoList.Add(watch);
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
