/// <summary>
/// Beginner guide ids (Guide table).
/// </summary>
public enum FreshmanGuideEnum
{
    GotoSeeBattle = 29,
    DockBaseLvlUpOpen = 30,
}
