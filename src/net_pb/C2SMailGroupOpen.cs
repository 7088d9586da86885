/*
 * Protobuf message pairing an int group with a long arg, tags 1 and 2.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SMailGroupOpen
    {
        [ProtoMember(1)] public int group;
        [ProtoMember(2)] public long arg;
    }
}
