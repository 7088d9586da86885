/*
 * Protobuf message carrying one carrier_id int under tag 1.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SCureByMoney
    {
        [ProtoMember(1)] public int carrier_id;
    }
}
