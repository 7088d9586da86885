/// <summary>
/// What the item window shows: a box of items, or the resource items with their tabs.
/// </summary>
public enum ItemCommonType
{
    ItemCommonPanel = 0,
    ItemResourceCommonPanel = 1,
}
