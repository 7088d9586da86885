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
        [ProtoMember(3)] public long role_id;
        [ProtoMember(4)] public string role_name;
    }
}
