using System.Collections.Generic;
using net_pb;

/// <summary>
/// The ships in the player's barracks (Game.BarrackMgr), by Troop id.
/// </summary>
public class BarrackMgr
{
    public List<S2CTroopInfo> BarrackInfo = new List<S2CTroopInfo>();

    /// <summary>
    /// The barracks' entry of the ship type, or null when there is none.
    /// </summary>
    public S2CTroopInfo GetS2CTroopInfoById(int shipId)
    {
        foreach (S2CTroopInfo info in BarrackInfo)
        {
            if (info.id == shipId)
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// The ships of the type in the barracks; 0 when there are none.
    /// </summary>
    public int GetShipNumById(int shipId)
    {
        S2CTroopInfo info = GetS2CTroopInfoById(shipId);
        return info == null ? 0 : info.count;
    }

    /// <summary>
    /// True when the player has unlocked the ship type: the barracks list it (as the shipyard's
    /// ShipFactoryList.JudgeIsUnLock counts it).
    /// </summary>
    public bool GetIfUnlock(int shipId)
    {
        return GetS2CTroopInfoById(shipId) != null;
    }

    /// <summary>
    /// The ships of the type that the player owns in the barracks (a requirement's count).
    /// </summary>
    public int ItemOwnCount(int shipId)
    {
        return GetShipNumById(shipId);
    }

    /// <summary>
    /// Takes the new counts of the ship types in the list. A type stays listed at a count of 0:
    /// being listed means unlocked (the unlock requirements and the shipyard read it so).
    /// </summary>
    public void UpdateTroops(List<S2CTroopInfo> troops)
    {
        foreach (S2CTroopInfo changed in troops)
        {
            BarrackInfo.RemoveAll(info => info.id == changed.id);
            BarrackInfo.Add(changed);
        }
    }
}
