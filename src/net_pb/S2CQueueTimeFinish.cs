using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A queue of the player that ended.
    /// </summary>
    [ProtoContract]
    public class S2CQueueTimeFinish
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public int index;
    }
}
