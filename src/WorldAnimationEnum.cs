/// <summary>
/// Kinds of animated fleets on the world map.
/// </summary>
public enum WorldAnimationEnum
{
    Xingjun = 1,
}
