using net_pb;
using UnityEngine;

/// <summary>
/// The queue columns on the city screen.
/// </summary>
public class QueueTimeUI : MonoBehaviour
{
    public static QueueTimeUI Instance;

    public CityTimeBT CityTimeBT;
    public QueueTimeTween queueTimeTween;

    /// <summary>
    /// The fleet column: its open state and its buttons with their detail panels.
    /// </summary>
    public QueueTimeBattleTween queueTimeBattle;
    public QueueTimeBattleUI queueTimeBattleUi;

    /// <summary>
    /// Whether the detail panel of fleet button 1..6 is out.
    /// </summary>
    public bool isClick1;
    public bool isClick2;
    public bool isClick3;
    public bool isClick4;
    public bool isClick5;
    public bool isClick6;

    /// <summary>
    /// When the free building queue ends (server time in seconds).
    /// </summary>
    public long freenscount;

    /// <summary>
    /// Whether the free-finish button of building queue 1 / 2 shows (the last minutes of a build
    /// cost nothing); cleared when that build ends.
    /// </summary>
    public bool freeBtone;
    public bool freeBttwo;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Puts the detail panels of both columns back.
    /// </summary>
    public void AllClose()
    {
        CityTimeBT.AllResetPostion();
        queueTimeBattleUi.AllResetPostion();
    }

    /// <summary>
    /// What the column of a queue type shows (QueueTimeState): Idle without such a queue, Running
    /// while its time runs, CollectFly once it is over and waits to be collected.
    /// </summary>
    public int QueueTimeStateGuidInterface(int queueType)
    {
        PBQueueTimeInfo info = FindQueue(queueType);
        if (info == null)
        {
            return (int)QueueTimeState.Idle;
        }
        if (info.finalTime * 1000 > Game.GetServerTimeSeconds())
        {
            return (int)QueueTimeState.Running;
        }
        return (int)QueueTimeState.CollectFly;
    }

    /// <summary>
    /// The plane (its produce id, the queue's first argument) that the running plane upgrade
    /// queue works on; 0 when none runs.
    /// </summary>
    public static int AirIdOfQueueTimeUpPlane()
    {
        return FirstArg(FindQueue((int)QueueTimeType.QUEUE_UPGRADE_ITEM));
    }

    /// <summary>
    /// The chip (item id, the queue's first argument) that the running plane making queue turns
    /// into a plane; 0 when none runs.
    /// </summary>
    public static int ChipIdOfQueueTimeMakePlane()
    {
        return FirstArg(FindQueue((int)QueueTimeType.QUEUE_FORGING));
    }

    /// <summary>
    /// True while research of the skill runs: in the player's academy, or with alliance set in the
    /// alliance's research queue.
    /// </summary>
    public static bool QueueTimeAcademyState(int skillId, bool alliance)
    {
        QueueTimeType type = alliance ? QueueTimeType.QUEUE_ALLIANCE : QueueTimeType.QUEUE_SCIENCE;
        PBQueueTimeInfo info = FindQueue((int)type);
        return info != null && FirstArg(info) == skillId;
    }

    private static PBQueueTimeInfo FindQueue(int queueType)
    {
        foreach (PBQueueTimeInfo info in Game.QueTimeMgr.QueueTimeList)
        {
            if (info.type == queueType)
            {
                return info;
            }
        }
        return null;
    }

    private static int FirstArg(PBQueueTimeInfo info)
    {
        int value;
        if (info == null || info.args == null || info.args.values.Count == 0 || !int.TryParse(info.args.values[0], out value))
        {
            return 0;
        }
        return value;
    }
}
