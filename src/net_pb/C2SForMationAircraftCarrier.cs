/*
 * Protobuf message pairing a formation_id with a carrier_id, tags 1 and 2.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SForMationAircraftCarrier
    {
        [ProtoMember(1)] public int formation_id;
        [ProtoMember(2)] public int carrier_id;
    }
}
