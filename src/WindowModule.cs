/// <summary>
/// Arguments of WorldUIMain.CloseUIWindow.
/// </summary>
public class WindowModule
{
    /// <summary>
    /// Closes every open window.
    /// </summary>
    public const int PopAll = 0;
}
