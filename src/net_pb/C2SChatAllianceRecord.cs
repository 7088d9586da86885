/*
 * Protobuf message carrying one int count under tag 1.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SChatAllianceRecord
    {
        [ProtoMember(1)] public int count;
    }
}
