/// <summary>
/// What a march is doing, as the march queue entry shows it (PBMarchInfo.state).
/// </summary>
public enum EMarchState
{
    ARM = 1,
    ATTACK = 2,
    SEARCH_ARM = 3,
    MONSTER_ARM = 4,
    BACKING = 5,
    WAR = 6,
    RALLY = 7,
    AIRSHIP_BEATEN = 8,
}
