using System.Collections.Generic;
using net_pb;

/// <summary>
/// The player's timed queues (Game.QueTimeMgr).
/// </summary>
public class QueTimeMgr
{
    /// <summary>
    /// Queue type of healing wounded ships in the hospital.
    /// </summary>
    public const int HealingQueueType = 10;

    public List<PBQueueTimeInfo> QueueTimeList = new List<PBQueueTimeInfo>();

    /// <summary>
    /// True while a healing queue runs.
    /// </summary>
    public bool CheckHealingQueue()
    {
        foreach (PBQueueTimeInfo info in QueueTimeList)
        {
            if (info.type == HealingQueueType)
            {
                return true;
            }
        }
        return false;
    }
}
