using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The player's formations and which of them defends the city.
    /// </summary>
    [ProtoContract]
    public class S2CWarShipFormations
    {
        [ProtoMember(1)] public int alertFormationId;
        [ProtoMember(2)] public List<S2CWarShipFormation> formations = new List<S2CWarShipFormation>();
    }
}
