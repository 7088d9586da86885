using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// An invitation to an alliance.
    /// </summary>
    [ProtoContract]
    public class PBMailInvite
    {
        [ProtoMember(1)] public long allianceId;
        [ProtoMember(2)] public string allianceTag;
        [ProtoMember(3)] public string allianceName;
        [ProtoMember(4)] public string roleName;
    }
}
