/*
 * Protobuf message carrying one int named part under tag 1.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SGetAlliacnePartList
    {
        [ProtoMember(1)] public int part;
    }
}
