using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A buff that holds for a time.
    /// </summary>
    [ProtoContract]
    public class PBBoostsLimitCount
    {
        [ProtoMember(1)] public int id; // the boost id; -1 a march's own
        [ProtoMember(2)] public int count;
        [ProtoMember(3)] public int begin_time; // unix seconds
        [ProtoMember(4)] public int end_time;
    }
}
