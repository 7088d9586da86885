using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A member's request for resources at the alliance tower.
    /// </summary>
    [ProtoContract]
    public class PBAllianceResHelperOpt
    {
        [ProtoMember(1)] public long roleId;
        [ProtoMember(2)] public int state; // a PBAllianceResHelperOptState
        [ProtoMember(3)] public long endTime; // unix seconds
        [ProtoMember(4)] public List<long> helpedRoles = new List<long>();
    }
}
