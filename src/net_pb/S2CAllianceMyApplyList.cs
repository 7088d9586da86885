using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Alliances of the player outside one: type 1 those the player applied to, 2 those that invited the player.
    /// </summary>
    [ProtoContract]
    public class S2CAllianceMyApplyList
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public List<PBAlliance> alliances = new List<PBAlliance>();
    }
}
