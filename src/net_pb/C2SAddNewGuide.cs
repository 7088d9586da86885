/*
 * Protobuf message pairing a guide_id with a step under tags 1 and 2.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SAddNewGuide
    {
        [ProtoMember(1)] public int guide_id;
        [ProtoMember(2)] public int step;
    }
}
