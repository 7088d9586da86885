/// <summary>
/// Item types (ItemType column of the Item table) whose reward count is not a stack size.
/// </summary>
public enum EnumItemType
{
    Title = 601,
    Box = 602,
    Gatheringtime = 603,
    GrowType = 604,
    UnitSkin = 605,
    BuildingSkin = 606,
    BossSkin = 607,
    ParticleSkin = 608,
    HeadFrame = 609,
}
