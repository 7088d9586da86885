/*
 * A protobuf-net reply with a PBAllianceMember list, which is empty rather than null when none
 * arrive, plus one role's id and name.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Another alliance's members.
    /// </summary>
    [ProtoContract]
    public class S2CAllianceMemberList
    {
        [ProtoMember(1)] public List<PBAllianceMember> allianceMemberList = new List<PBAllianceMember>();
        [ProtoMember(2)] public long alliance_role_id; // the leader
        [ProtoMember(3)] public string alliance_role_name;
    }
}
