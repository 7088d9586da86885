/// <summary>
/// Timed queue types (PBQueueTimeInfo.type).
/// </summary>
public enum QueueTimeType
{
    /// <summary>
    /// Zero is the default of an unassigned enum field, so a queue type that is never set reads as
    /// QUEUE_NULL.
    /// </summary>
    QUEUE_NULL = 0,
    QUEUE_BUILDING = 1,
    QUEUE_SCIENCE = 2,
    QUEUE_BBSHIP = 3,
    QUEUE_CCSHIP = 4,
    QUEUE_DDSHIP = 5,
    QUEUE_MARING = 6,
    QUEUE_RESOURCE = 7,
    QUEUE_RETURNING = 8,
    QUEUE_FORGING = 9,
    QUEUE_HEALING = 10,
    QUEUE_WAR = 11,
    QUEUE_ALLIANCE = 12,
    QUEUE_ALLIANCEREPAIR = 13,
    QUEUE_QUESTDAILY = 14,
    QUEUE_VIP = 15,
    QUEUE_UPGRADE_ITEM = 16,
}
