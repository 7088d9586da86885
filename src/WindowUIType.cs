/// <summary>
/// Kinds of UI window that WorldUIMain.OpenUIWindow/CloseUIWindow track.
/// </summary>
public enum WindowUIType
{
    Info = 1,
    HallOfWarUI = 2,
}
