/*
 * Protobuf message carrying one long alliance_id under tag 1.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SAllianceJoin
    {
        [ProtoMember(1)] public long alliance_id;
    }
}
