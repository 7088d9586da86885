using net_pb;

/// <summary>
/// What the client runs by itself without waiting for the server (Game.ClientControlMgr): while the
/// city's centre is below SelfControlLevel, a building's timed queue starts on the client at once.
/// </summary>
public class ClientControlMgr
{
    /// <summary>
    /// The centre level from which the server alone runs the queues; 0: the server always does.
    /// </summary>
    public int SelfControlLevel;

    public bool IsSelfControlByLv()
    {
        return Game.CityMgr != null && Game.CityMgr.BuildLevel(BuildingType.CVBase) < SelfControlLevel;
    }

    /// <summary>
    /// Starts the building queue of a slot on the client: the building goes to level in seconds.
    /// </summary>
    public void AddBuildingQueue(int seconds, int landId, int buildingType, int level)
    {
        long now = Game.GetServerTimeMs() / 1000;
        PBQueueTimeInfo info = new PBQueueTimeInfo();
        info.type = (int)QueueTimeType.QUEUE_BUILDING;
        info.index = landId;
        info.beginTime = (int)now;
        info.endTime = (int)(now + seconds);
        info.finalTime = now + seconds;
        info.args = new PBStrings();
        info.args.values.Add(landId.ToString());
        info.args.values.Add(buildingType.ToString());
        info.args.values.Add(level.ToString());
        Game.QueTimeMgr.UpdateQueue(info);
    }
}
