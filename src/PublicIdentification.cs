/// <summary>
/// Ids that the item windows single out: the repair kit item, and the quality of VIP items
/// (ItemQuality column), which gets no quality frame.
/// </summary>
public class PublicIdentification
{
    public const int Item_Repair_Kit = 90005;
    public const int VipItemNum = 6;
}
