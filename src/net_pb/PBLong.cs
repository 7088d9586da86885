/*
 * Protobuf wrapper carrying one long value under tag 1.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class PBLong
    {
        [ProtoMember(1)] public long value;
    }
}
