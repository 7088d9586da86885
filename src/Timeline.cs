/// <summary>
/// A span of game hours that starts at TimeStartTime and runs TimesScale times faster than real
/// time. Presets derive from it and set their own values in the constructor.
/// </summary>
public class Timeline
{
    /// <summary>
    /// Game hour the timeline starts at.
    /// </summary>
    public float TimeStartTime;

    /// <summary>
    /// Length of the timeline in game hours.
    /// </summary>
    public float Hours;

    /// <summary>
    /// Game seconds that pass for each real second.
    /// </summary>
    public float TimesScale;

    public Timeline()
    {
        TimeStartTime = 0;
        Hours = 24;
        TimesScale = 1;
    }
}
