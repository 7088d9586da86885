using System.Collections.Generic;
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
    /// When the second building queue, opened with an item, ends (server time in seconds).
    /// </summary>
    public long freenscount
    {
        get { return Game.QueTimeMgr.ItemTime; }
    }

    /// <summary>
    /// Whether the free-finish button of building queue 1 / 2 shows (the last minutes of a build
    /// cost nothing); cleared when that build ends.
    /// </summary>
    public bool freeBtone;
    public bool freeBttwo;

    private bool started;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += QueueTimeFinish;
        Singleton<Game>.Instance.QueueItemTimeUpdate += RefreshCity;
        Singleton<Game>.Instance.GetPlane += RefreshCity;
        Singleton<Game>.Instance.S2CWoundEvt += RefreshCity;
        Singleton<Game>.Instance.AllianceJoinOrCreate += RefreshCity;
        if (started)
        {
            RefreshCity();
        }
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish -= QueueTimeFinish;
        Singleton<Game>.Instance.QueueItemTimeUpdate -= RefreshCity;
        Singleton<Game>.Instance.GetPlane -= RefreshCity;
        Singleton<Game>.Instance.S2CWoundEvt -= RefreshCity;
        Singleton<Game>.Instance.AllianceJoinOrCreate -= RefreshCity;
    }

    /// <summary>
    /// The first fill waits for Start: the column's rows are made in CityTimeInfoControl's Awake.
    /// It fills again when the queues, the wounded ships (the Dock row) or the alliance (its quests
    /// row) arrive, which may be after the city starts.
    /// </summary>
    void Start()
    {
        started = true;
        RefreshCity();
    }

    private void QueueTimeUpdate(PBQueueTimeInfo info)
    {
        RefreshCity();
    }

    private void QueueTimeFinish(QueueTimeType type)
    {
        RefreshCity();
    }

    /// <summary>
    /// Hands each group of the city column (SlotsCount: 1 build, 2 making, 3 research, 4 tasks)
    /// the player's running queues of the types its slots take.
    /// </summary>
    private void RefreshCity()
    {
        CityTimeInfoControl control = CityTimeBT.GetComponent<CityTimeInfoControl>();
        control.BuildInfos(Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING));
        control.RepairOrMakingsInfo(GroupQueues(2));
        List<PBQueueTimeInfo> research = GroupQueues(3);
        control.ResearchsInfo(research.Count > 0 ? research[0] : null);
        control.TaskInfo(GroupQueues(4));
    }

    private static List<PBQueueTimeInfo> GroupQueues(int group)
    {
        List<string> types = new List<string>();
        for (int i = 0; i < ExlDataMgr.SlotsCount.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.SlotsCount.GetRowByIndex(i);
            if ((int)row.GetRowField(ExlField_SlotsCount.GroupID) == group)
            {
                types.AddRange(row.GetRowField(ExlField_SlotsCount.SlotsNum).ToString().Split(';'));
            }
        }
        List<PBQueueTimeInfo> list = new List<PBQueueTimeInfo>();
        foreach (PBQueueTimeInfo info in Game.QueTimeMgr.QueueTimeList)
        {
            if (types.Contains(info.type.ToString()))
            {
                list.Add(info);
            }
        }
        return list;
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
        if (info.finalTime * 1000 > Game.GetServerTimeMs())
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
