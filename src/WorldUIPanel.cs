/// <summary>
/// Kinds of world UI window.
/// </summary>
public enum WorldUIPanel
{
    MarchItemPanel = 3,
}
