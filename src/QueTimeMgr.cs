using System.Collections.Generic;
using net_pb;

/// <summary>
/// The player's timed queues (Game.QueTimeMgr). A queue is known by its type and index; it ends at
/// finalTime (unix seconds; endTime holds the same end, beginTime its start).
/// </summary>
public class QueTimeMgr
{
    /// <summary>
    /// Queue type of healing wounded ships in the hospital.
    /// </summary>
    public const int HealingQueueType = 10;

    public List<PBQueueTimeInfo> QueueTimeList = new List<PBQueueTimeInfo>();

    /// <summary>
    /// Until when (unix seconds) the second building queue, opened with an item, holds.
    /// </summary>
    public long ItemTime;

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

    /// <summary>
    /// The running queues of the type (the building queues: one a builder).
    /// </summary>
    public List<PBQueueTimeInfo> GetBuildingTimeInfo(QueueTimeType type)
    {
        List<PBQueueTimeInfo> list = new List<PBQueueTimeInfo>();
        foreach (PBQueueTimeInfo info in QueueTimeList)
        {
            if (info.type == (int)type)
            {
                list.Add(info);
            }
        }
        return list;
    }

    /// <summary>
    /// The queue of the type with the index (-1: the first of the type), or null when none runs.
    /// </summary>
    public PBQueueTimeInfo GetQueueTimeInfo(QueueTimeType type, int index = -1)
    {
        foreach (PBQueueTimeInfo info in QueueTimeList)
        {
            if (info.type == (int)type && (index == -1 || info.index == index))
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// Takes a queue that started or changed (a speed-up moves its end) and raises QueueTimeUpdate.
    /// </summary>
    public void UpdateQueue(PBQueueTimeInfo info)
    {
        QueueTimeList.RemoveAll(q => q.type == info.type && q.index == info.index);
        QueueTimeList.Add(info);
        if (Singleton<Game>.Instance.QueueTimeUpdate != null)
        {
            Singleton<Game>.Instance.QueueTimeUpdate(info);
        }
    }

    /// <summary>
    /// Ends the queue of the type and index, if it runs: it leaves the list, then QueueTimeFinshInMgr
    /// and QueueTimeFinish are raised.
    /// </summary>
    public void FinishQueue(int type, int index)
    {
        PBQueueTimeInfo info = QueueTimeList.Find(q => q.type == type && q.index == index);
        if (info == null)
        {
            return;
        }
        QueueTimeList.Remove(info);
        if (Singleton<Game>.Instance.QueueTimeFinshInMgr != null)
        {
            Singleton<Game>.Instance.QueueTimeFinshInMgr((QueueTimeType)type, index, info);
        }
        if (Singleton<Game>.Instance.QueueTimeFinish != null)
        {
            Singleton<Game>.Instance.QueueTimeFinish((QueueTimeType)type);
        }
    }

    /// <summary>
    /// Counts the queues down against the server time now: each queue whose end has come finishes.
    /// Game.Update does the same every frame.
    /// </summary>
    public void StartCountDown()
    {
        Update();
    }

    public void Update()
    {
        long now = Game.GetServerTimeMs() / 1000;
        List<PBQueueTimeInfo> ended = QueueTimeList.FindAll(q => q.finalTime > 0 && q.finalTime <= now);
        foreach (PBQueueTimeInfo info in ended)
        {
            FinishQueue(info.type, info.index);
        }
    }
}
