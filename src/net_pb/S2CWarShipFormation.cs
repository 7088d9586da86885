using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A formation of ships (and its carrier).
    /// </summary>
    [ProtoContract]
    public class S2CWarShipFormation
    {
        [ProtoMember(1)] public int formationId;
        [ProtoMember(2)] public int state; // 3 damaged
        [ProtoMember(3)] public int airCraft; // the carrier's produceId; 0 none
        [ProtoMember(4)] public List<S2CGridWarShip> ship = new List<S2CGridWarShip>();
    }
}
