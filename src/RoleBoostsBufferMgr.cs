using System.Collections.Generic;
using net_pb;

/// <summary>
/// The player's boost totals by boost id (Game.RoleBoostsBufferMgr), from buildings, research,
/// VIP and item buffs together. Percent boosts are in hundredths of a percent (1250 is 12.5%);
/// production (32, 38, 40) and capacity (33, 39, 41) boosts are amounts per hour.
/// </summary>
public class RoleBoostsBufferMgr
{
    public Dictionary<int, int> BoostsValues = new Dictionary<int, int>();

    /// <summary>
    /// Takes the totals as the server sent them (key the boost id, value the total).
    /// </summary>
    public void Init(List<PBIntKeyValue> boosts)
    {
        BoostsValues.Clear();
        foreach (PBIntKeyValue boost in boosts)
        {
            BoostsValues[boost.key] = boost.value;
        }
    }

    /// <summary>
    /// The total of the boost; 0 when the player has none.
    /// </summary>
    public int BoostsBufferOnceTotalValue(int boostsId)
    {
        int value;
        BoostsValues.TryGetValue(boostsId, out value);
        return value;
    }

    /// <summary>
    /// The total of a resource boost (production per hour or capacity).
    /// </summary>
    public long CommonBufferBoosts(int boostsId)
    {
        return BoostsBufferOnceTotalValue(boostsId);
    }
}
