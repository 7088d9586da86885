/// <summary>
/// Commander building levels that unlock hero screens.
/// </summary>
public enum HeroConst
{
    HeroShowLevel = 2,
}
