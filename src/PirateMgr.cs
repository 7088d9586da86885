using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// The pirates on the world map (Game.PirateMgr).
/// </summary>
public class PirateMgr
{
    /// <summary>
    /// The map layer that pirate lines and fleets are drawn under; null while no map is shown.
    /// </summary>
    public GameObject myParent;

    /// <summary>
    /// Pirate data by point, under the key "Pirate" + x + y.
    /// </summary>
    private Dictionary<string, PirateData> pirates = new Dictionary<string, PirateData>();

    /// <summary>
    /// The pirate fleets that attack the player.
    /// </summary>
    private List<PirateAnimationData> pirateAttacks = new List<PirateAnimationData>();

    /// <summary>
    /// The wanted pirates: key the wanted slot (from 1), value the PirateData id.
    /// </summary>
    public Dictionary<int, int> WantedPirate = new Dictionary<int, int>();

    /// <summary>
    /// The tile of the nearest base of each slot's wanted pirate, by slot (from 1).
    /// </summary>
    public Dictionary<int, WorldUnit> WantedUnits = new Dictionary<int, WorldUnit>();

    /// <summary>
    /// Keeps the slot's wanted pirate and where its nearest base is (null or 0, 0 when none).
    /// </summary>
    public void SetWanted(int slot, int pirateId, PBPoint point)
    {
        WantedPirate[slot] = pirateId;
        WantedUnits[slot] = point == null ? null : World.TransformLandToUnit(point.x, point.y);
    }

    /// <summary>
    /// The tile of the nearest base of the slot's wanted pirate, or null when it is not known.
    /// </summary>
    public WorldUnit GetWantedUnit(int slot)
    {
        WorldUnit unit;
        WantedUnits.TryGetValue(slot, out unit);
        return unit;
    }

    /// <summary>
    /// The pirate kept under the key ("Pirate" + x + y), or null.
    /// </summary>
    public PirateData GetADictionary(string key)
    {
        PirateData data;
        pirates.TryGetValue(key, out data);
        return data;
    }

    /// <summary>
    /// The pirate fleets that attack the player (the same list as GetPirateAttackList).
    /// </summary>
    public List<PirateAnimationData> PVEInforList
    {
        get { return pirateAttacks; }
    }

    public List<PirateAnimationData> GetPirateAttackList()
    {
        return pirateAttacks;
    }

    /// <summary>
    /// The PirateData id wanted in the slot; 0 when the slot is empty.
    /// </summary>
    public int GetPirateIdByKey(int key)
    {
        int id;
        WantedPirate.TryGetValue(key, out id);
        return id;
    }

    /// <summary>
    /// The tile of a kept pirate of the level nearest to the player's city, for the guide to
    /// lead to; null when none is kept. (The map id is the one the guide row names.)
    /// </summary>
    public WorldUnit GetPirateUnitForGuide(int mapId, int level)
    {
        PBPoint city = Singleton<Game>.Instance.ClientRoleInfo == null ? null : Singleton<Game>.Instance.ClientRoleInfo.point;
        PirateData best = null;
        long bestDistance = long.MaxValue;
        foreach (PirateData data in pirates.Values)
        {
            if (data.Level != level)
            {
                continue;
            }
            long dx = city == null ? 0 : data.PointX - city.x;
            long dy = city == null ? 0 : data.PointY - city.y;
            long distance = dx * dx + dy * dy;
            if (distance < bestDistance)
            {
                bestDistance = distance;
                best = data;
            }
        }
        return best == null ? null : new WorldUnit(best.PointX, best.PointY);
    }

    /// <summary>
    /// Asks the server for the pirates that attack the player; the answers are S2CPirate messages.
    /// </summary>
    public void SendToGetPirates()
    {
        Game.ClientNetWork.Send(new C2SGetPirates());
    }

    /// <summary>
    /// Takes a pirate fleet that attacks the player (type 1) or that the map shows: its data is
    /// kept by its tile, and an attack starts its animation.
    /// </summary>
    public void AddPirate(S2CPirate info)
    {
        SavePirateInfo(info.origin.x, info.origin.y, info.level, info.num);
        if (info.type == 1)
        {
            PirateAnimationData attack = new PirateAnimationData();
            attack.InitPVEAnimationData(info);
            pirateAttacks.Add(attack);
        }
    }

    /// <summary>
    /// Keeps the level and fleet count of the pirate at (x, y), replacing what was kept there.
    /// </summary>
    public void SavePirateInfo(int x, int y, int level, int num)
    {
        PirateData data = new PirateData();
        data.PointX = x;
        data.PointY = y;
        data.Level = (short)level;
        data.num = (short)num;
        pirates["Pirate" + x + y] = data;
    }
}
