/// <summary>
/// What a march was sent to do (PBMarchInfo.marchType, numbered as PBMarchType; the kinds that
/// PBMarchType lacks come after its numbers).
/// </summary>
public enum MarchType
{
    MARCH_TYPE_COLLECT = 2, // PBMarchType.MARCH_TYPE_COLLECTION
    MARCH_TYPE_ATTRACT = 18,
    MARCH_TYPE_DEFENSE = 19,
    MARCH_TYPE_TRANSPORT = 20,
    MARCH_TYPE_RESCUE = 21,
    MARCH_TYPE_COLONIZE = 22,
    MARCH_TYPE_RELOCATE = 23,
    MARCH_TYPE_IMPROVE = 24,
    MARCH_TYPE_GOVERNMENT = 25,
    MARCH_TYPE_RELIC = 26,
}
