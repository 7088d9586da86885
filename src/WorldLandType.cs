/// <summary>
/// Ground of a world tile.
/// </summary>
public enum WorldLandType
{
    LAND_TYPE_NONE = 0,
    LAND_TYPE_SNOW = 1,
    LAND_TYPE_DESERT_SNOW = 2,
    LAND_TYPE_RUIN = 3,
}
