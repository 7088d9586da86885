/*
 * Protobuf message pairing an int type with a long id, tags 1 and 2.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SReadChating
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public long id;
    }
}
