using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A member of an alliance.
    /// </summary>
    [ProtoContract]
    public class PBAllianceMember
    {
        [ProtoMember(1)] public long power;
        [ProtoMember(2)] public int rank;
    }
}
