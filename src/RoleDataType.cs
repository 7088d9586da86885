/// <summary>
/// Role data keys (Game.RoleData).
/// </summary>
public enum RoleDataType
{
    PeaceTimeType = 30,
}
