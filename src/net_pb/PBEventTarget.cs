using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// One target of an event: the points to reach and the reward for reaching them.
    /// </summary>
    [ProtoContract]
    public class PBEventTarget
    {
        [ProtoMember(1)] public long target_point;
        [ProtoMember(2)] public PBReward target_reward;
        [ProtoMember(3)] public int alliance_gift; // the alliance gift that reaching the target gives
    }
}
