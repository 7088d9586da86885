/// <summary>
/// Opening effect of a common UI panel.
/// </summary>
public enum E_COMMONUI_CATEGORY
{
    NONE = 0,
}
