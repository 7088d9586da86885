using System.Collections.Generic;

/// <summary>
/// The boosts that the player's hero and equipment give (Game.RoleBoostsMgr), by boost id.
/// </summary>
public class RoleBoostsMgr
{
    public Dictionary<int, int> HeroAndEquipmentBoosts = new Dictionary<int, int>();

    /// <summary>
    /// 0 when the hero and equipment give none of the boost.
    /// </summary>
    public int GetHeroAndEquipmentBoost(int boostsId)
    {
        int value;
        HeroAndEquipmentBoosts.TryGetValue(boostsId, out value);
        return value;
    }
}
