using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A running timed queue (building, making, research, healing ...).
    /// </summary>
    [ProtoContract]
    public class PBQueueTimeInfo
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public PBStrings args;
        [ProtoMember(3)] public long finalTime; // unix seconds when the queue ends
        [ProtoMember(4)] public int index;
        [ProtoMember(5)] public int beginTime; // unix seconds
        [ProtoMember(6)] public int endTime;
    }
}
