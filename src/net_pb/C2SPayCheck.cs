/*
 * Protobuf message carrying one pay_id int under tag 1.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SPayCheck
    {
        [ProtoMember(1)] public int pay_id;
    }
}
