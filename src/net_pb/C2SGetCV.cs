/*
 * Protobuf message carrying one info_id int under tag 1.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SGetCV
    {
        [ProtoMember(1)] public int info_id;
    }
}
