using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The outcome of a fight; result is true when the attacker won.
    /// </summary>
    [ProtoContract]
    public class PBFightOutcome
    {
        [ProtoMember(1)] public bool result;
        [ProtoMember(2)] public PBFightSideReward attacker;
        [ProtoMember(3)] public PBFightSideReward defender;
    }
}
