/// <summary>
/// Boost ids of unlockable game functions (RoleBoosts table).
/// </summary>
public enum GameFuncEnum
{
    CollectRallyUnlock = 47,
}
