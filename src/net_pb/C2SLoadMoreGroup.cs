/*
 * Protobuf message with a group, a long arg and a count under tags 1 to 3.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SLoadMoreGroup
    {
        [ProtoMember(1)] public int group;
        [ProtoMember(2)] public long arg;
        [ProtoMember(3)] public int count;
    }
}
