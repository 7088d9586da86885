using net_pb;

/// <summary>
/// The player's city (Game.CityMgr): its slots and buildings as the server sent them.
/// </summary>
public class CityMgr
{
    /// <summary>
    /// The watch tower's building type (Radar).
    /// </summary>
    public const BuildingType WatchTowerType = BuildingType.Radar;

    public S2CMainCityInfo MainCityInfo = new S2CMainCityInfo();

    /// <summary>
    /// The level of the highest building of the type; 0 when the city has none.
    /// </summary>
    public int BuildLevel(BuildingType type)
    {
        int level = 0;
        foreach (S2CBuildingInfo info in MainCityInfo.building_info)
        {
            if (info.type == (int)type && info.level > level)
            {
                level = info.level;
            }
        }
        return level;
    }

    /// <summary>
    /// The slot, or null when the city has no such slot.
    /// </summary>
    public S2CBuildingInfo GetBuildingInfoById(int landId)
    {
        foreach (S2CBuildingInfo info in MainCityInfo.building_info)
        {
            if (info.id == landId)
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// True when a slot with a building of the type is unlocked.
    /// </summary>
    public bool IfUnlock(BuildingType type)
    {
        foreach (S2CBuildingInfo info in MainCityInfo.building_info)
        {
            if (info.type == (int)type && info.unlock > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when the city has an unlocked building of the type (of level 1 or more).
    /// </summary>
    public bool ChechUnlockByType(BuildingType type)
    {
        return IfUnlock(type) && BuildLevel(type) > 0;
    }

    public int GetWatchTowerLevel()
    {
        return BuildLevel(WatchTowerType);
    }

    /// <summary>
    /// Takes a slot that the server changed. The slot object that the city already holds keeps
    /// its identity (the city's buildings hold it) and takes the new values; a new slot is added.
    /// When the carrier base reaches a new level, its level-up reward window opens. Returns the
    /// city's slot.
    /// </summary>
    public S2CBuildingInfo UpdateBuilding(S2CBuildingInfo info)
    {
        S2CBuildingInfo held = GetBuildingInfoById(info.id);
        if (held == null)
        {
            MainCityInfo.building_info.Add(info);
            return info;
        }
        bool baseUp = info.type == (int)BuildingType.CVBase && info.level > held.level;
        held.type = info.type;
        held.level = info.level;
        held.state = info.state;
        held.is_empty = info.is_empty;
        held.unlock = info.unlock;
        held.summary_time = info.summary_time;
        if (baseUp)
        {
            LevelUpRewardUI.OpenRewardPanel(held.type, held.level);
        }
        return held;
    }
}
