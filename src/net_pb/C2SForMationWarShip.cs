/*
 * Protobuf message with a formation_id and a repeated list of ship arrangements, which starts
 * empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SForMationWarShip
    {
        [ProtoMember(1)] public int formation_id;
        [ProtoMember(2)] public List<C2SFormationWarshipArrange> ships = new List<C2SFormationWarshipArrange>();
    }
}
