using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A pirate fleet on the world map: type 1 sailing out, 2 spreading, 3 returning, 4 gone.
    /// </summary>
    [ProtoContract]
    public class S2CPirate
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public PBPoint origin;
        [ProtoMember(3)] public PBPoint targe;
        [ProtoMember(4)] public int level;
        [ProtoMember(5)] public int num;
        [ProtoMember(6)] public long startTime; // unix seconds
        [ProtoMember(7)] public long endTime;
    }
}
