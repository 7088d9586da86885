using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The player's role.
    /// </summary>
    [ProtoContract]
    public class S2CRoleInfo
    {
        [ProtoMember(1)] public long role_id;
        [ProtoMember(2)] public long oil;
        [ProtoMember(3)] public long electric;
        [ProtoMember(4)] public long uranium;
        [ProtoMember(5)] public PBPoint point; // the city's tile
        [ProtoMember(6)] public PBRolePlaneInfo planeInfo;
        [ProtoMember(7)] public long vip_expire_time; // unix seconds
    }
}
