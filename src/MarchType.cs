/// <summary>
/// What a march was sent to do (PBMarchInfo.marchType).
/// </summary>
public enum MarchType
{
    MARCH_TYPE_COLLECT = 1,
    MARCH_TYPE_ATTRACT = 2,
    MARCH_TYPE_DEFENSE = 3,
    MARCH_TYPE_TRANSPORT = 4,
    MARCH_TYPE_RESCUE = 5,
    MARCH_TYPE_COLONIZE = 6,
    MARCH_TYPE_RELOCATE = 7,
    MARCH_TYPE_IMPROVE = 8,
    MARCH_TYPE_GOVERNMENT = 9,
    MARCH_TYPE_RELIC = 10,
}
