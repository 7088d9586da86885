using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Alliances that the player can join (a search or the recommendations).
    /// </summary>
    [ProtoContract]
    public class S2CAllianceList
    {
        [ProtoMember(1)] public List<PBAlliance> alliances = new List<PBAlliance>();
    }
}
