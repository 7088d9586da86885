/// <summary>
/// Why a building can or cannot be upgraded now, as the requirement check reports it.
/// </summary>
public enum BuildUpState
{
    ResourceCanUpgrade = 0,
    NeedBuilding = 1,
    NeedResource = 2,
    NeedGoldFixItem = 3,
    NeedQueue = 4,
}
