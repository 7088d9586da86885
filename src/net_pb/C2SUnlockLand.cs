/*
 * Protobuf message carrying one land_id int under tag 1.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SUnlockLand
    {
        [ProtoMember(1)] public int land_id;
    }
}
