/// <summary>
/// Item quality (ItemQuality column of the Item table); material qualities start at ITEM_QUALITY_MATERIAL.
/// </summary>
public enum InventoryQuality
{
    ITEM_QUALITY_MATERIAL = 0,
}
