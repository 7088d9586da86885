/// <summary>
/// Which alliance panel is open.
/// </summary>
public enum EAllianceOpenPanelType
{
    ENone = 0,
    ECommentPanel = 1,
}
