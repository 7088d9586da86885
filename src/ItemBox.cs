/// <summary>
/// Item box ids (ItemBox table): the shop lists that an item window shows. ProtectTool..TeleportTool are contiguous.
/// </summary>
public enum ItemBox
{
    ResourcesStone = 11,
    ResourcesWood = 12,
    ResourcesSilver = 13,
    BuffGain = 4,
    BuffRes = 5,
    BuffTime = 6,
    BoundGot = 7,
    ProtectTool = 8,
    TeleportTool = 9,
    QueueTimeTool = 10,
}
