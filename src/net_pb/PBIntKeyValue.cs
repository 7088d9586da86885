/*
 * Protobuf message pairing an int key with an int value.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class PBIntKeyValue
    {
        [ProtoMember(1)] public int key;
        [ProtoMember(2)] public int value;
    }
}
