/// <summary>
/// What a build or upgrade requirement asks for: one of the three resources, or an item.
/// </summary>
public enum ResourceType
{
    ENull,
    ESilver,
    EStone,
    EWood,
    RallyBook,
}
