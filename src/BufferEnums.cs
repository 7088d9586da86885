/// <summary>
/// Where a buff comes from.
/// </summary>
public enum BufferEnums
{
    ITEM_USE = 1,
}
