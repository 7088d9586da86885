/// <summary>
/// Opening effects of WorldUIMain.OpenCommonUIPanel.
/// </summary>
public class CommonUIType
{
    /// <summary>
    /// The panel opens without a tween.
    /// </summary>
    public const int D = 0;
}
