/// <summary>
/// Kinds of battle a march fights.
/// </summary>
public enum EWarType
{
    FIGHT_NORMAL = 1,
}
