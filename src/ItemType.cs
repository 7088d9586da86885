/// <summary>
/// Item box ids of the march items: recall and march speed-up (the queue time tool box).
/// </summary>
public enum ItemType
{
    ItemType_RETREATMARCH = 11,
    ItemType_SPEEDUPMARCH = 10,
}
