using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// What one side of a fight won.
    /// </summary>
    [ProtoContract]
    public class PBFightSideReward
    {
        [ProtoMember(1)] public PBRewardList rewards;
        [ProtoMember(2)] public int exp;
    }
}
