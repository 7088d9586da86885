/*
 * Protobuf message naming a march_id, with integer x and y and float pixel coordinates.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SRecall
    {
        [ProtoMember(1)] public int march_id;
        [ProtoMember(2)] public int x;
        [ProtoMember(3)] public int y;
        [ProtoMember(4)] public float pixel_x;
        [ProtoMember(5)] public float pixel_y;
    }
}
