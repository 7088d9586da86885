using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A member whose rank changed.
    /// </summary>
    [ProtoContract]
    public class S2CAllianceRankChange
    {
        [ProtoMember(1)] public long role_id;
        [ProtoMember(2)] public int rank;
    }
}
