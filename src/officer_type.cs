/// <summary>
/// Role data keys of the player's officers' levels (Game.RoleData).
/// </summary>
public enum officer_type
{
    COMMANDER_CARRIER = 40,
    COMMANDER_AIR = 41,
    COMMANDER_GROUND = 42,
}
