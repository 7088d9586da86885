/// <summary>
/// How the last UI panel closes: with its closing tween or at once.
/// </summary>
public enum ClosePanelEnum
{
    CLOSE_EFFECT = 0,
    NO_CLOSE_EFFECT = 1,
}
