using System.Collections.Generic;

/// <summary>
/// The player's city.
/// </summary>
public class CityMgr
{
    /// <summary>
    /// Building type to the level of the highest building of that type.
    /// </summary>
    public Dictionary<BuildingType, int> BuildLevels = new Dictionary<BuildingType, int>();

    /// <summary>
    /// 0 when the city has no building of the type.
    /// </summary>
    public int BuildLevel(BuildingType type)
    {
        int level;
        BuildLevels.TryGetValue(type, out level);
        return level;
    }
}
