/// <summary>
/// Open-effect types that WorldUIMain.OpenUIWindow and OpenCommonUIPanel take.
/// </summary>
public static class EWorldUIPanelType
{
    public const int EWUIPANELTYPE_WORLD = 1;
}
