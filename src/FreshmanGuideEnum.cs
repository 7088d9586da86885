/// <summary>
/// Beginner guide ids (Guide table).
/// </summary>
public enum FreshmanGuideEnum
{
    GotoSeeBattle = 10,
    DockBaseLvlUpOpen = 11,
}
