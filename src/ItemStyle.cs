/// <summary>
/// Item types (ItemType column of the Item table).
/// </summary>
public enum ItemStyle
{
    COOL_DOWN_ITEM = 201,
}
