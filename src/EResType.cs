/// <summary>
/// Role data keys of the player's resources (Game.RoleData).
/// </summary>
public enum EResType
{
    GOLD = 1,
}
