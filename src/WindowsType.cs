/// <summary>
/// Close types that WorldUIMain.CloseUIWindow takes for the air force windows: any type but 0
/// closes without the animation.
/// </summary>
public static class WindowsType
{
    public const int AirPlaneUI = 1;
    public const int AirClassLists = 2;
}
