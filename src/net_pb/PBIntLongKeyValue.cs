/*
 * Protobuf message pairing an int key with a long value.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class PBIntLongKeyValue
    {
        [ProtoMember(1)] public int key;
        [ProtoMember(2)] public long value;
    }
}
