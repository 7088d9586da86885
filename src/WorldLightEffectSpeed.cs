/// <summary>
/// How fast a world light effect pulses and how long it lives.
/// </summary>
public enum WorldLightEffectSpeed
{
    FAST,
    MIDDLE,
    SLOW,
    VERY_SLOW,
    BLINK,
}
