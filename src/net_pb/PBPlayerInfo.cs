using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A player as an alliance sees them (applicants, invitations).
    /// </summary>
    [ProtoContract]
    public class PBPlayerInfo
    {
        [ProtoMember(1)] public long user_id;
        [ProtoMember(2)] public long role_id;
        [ProtoMember(3)] public string role_name;
        [ProtoMember(4)] public string avatar;
        [ProtoMember(5)] public long alliance_id;
        [ProtoMember(6)] public string alliance_name;
        [ProtoMember(7)] public string alliance_tag;
        [ProtoMember(8)] public long kills;
        [ProtoMember(9)] public long power;
        [ProtoMember(10)] public long apply_time; // unix seconds
    }
}
