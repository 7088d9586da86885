/// <summary>
/// Close types that WorldUIMain.CloseUIWindow takes for windows under the top bar: any type but 0
/// closes without the animation.
/// </summary>
public static class WndID
{
    public const int WND_ID_BASE_TOP_TIP_BAR = 3;
}
