/// <summary>
/// Where a march or an occupied world tile is (PBMarchInfo.state, PBRss.state).
/// </summary>
public enum MarchState
{
    MARCH_STATE_UNSET = 0,
    MARCH_STATE_GOING = 1,
    MARCH_STATE_ARRIVE = 2,
    MARCH_STATE_BACK = 3,
    MARCH_STATE_COLLECT = 4,
    MARCH_STATE_UNLOAD = 5,
    MARCH_STATE_AFOOT = 6,
    MARCH_STATE_COLLECT1 = 7,
    MARCH_STATE_COLLECT2 = 8,
    MARCH_STATE_COLLECT3 = 9,
    MARCH_STATE_RETREAT = 10,
    MARCH_STATE_STATIONED = 11,
    MARCH_STATE_DONE = 12,
    MARCH_STATE_TRIBE2 = 13,
    MARCH_STATE_PVE_ATTRACT = 14,
    MARCH_UnLoad_ULTRA_DEFENSE_CENTER = 15,
}
