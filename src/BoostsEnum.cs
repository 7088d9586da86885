/// <summary>
/// Buff ids (PBBoostsLimitCount.id) that change what the player may do on the world map.
/// </summary>
public enum BoostsEnum
{
    PEACE = 1,
    OTHER_UNABLEIN = 2,
}
