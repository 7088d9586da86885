using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// One part of the player's alliance, the answer to C2SGetAlliacnePartList: 1 gifts, 2 help requests, 3 members, 4 tower helps.
    /// </summary>
    [ProtoContract]
    public class S2CAlliancePart
    {
        [ProtoMember(1)] public int part;
        [ProtoMember(2)] public List<PBAllianceGift> gifts = new List<PBAllianceGift>();
        [ProtoMember(3)] public List<PBAllianceHelpInfo> helps = new List<PBAllianceHelpInfo>();
        [ProtoMember(4)] public List<PBAllianceMember> members = new List<PBAllianceMember>();
        [ProtoMember(5)] public List<PBAllianceResHelperOpt> tower_res = new List<PBAllianceResHelperOpt>();
    }
}
