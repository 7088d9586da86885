/// <summary>
/// The UI windows that WorldUIMain.CloseUIWindow closes by kind.
/// </summary>
public class UIWindow
{
    public class EWnd
    {
        /// <summary>
        /// The building upgrade information window.
        /// </summary>
        public const int EUpgradeInfoUI = 0;
    }
}
