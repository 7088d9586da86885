/*
 * Protobuf message with carrier_id, grid_id and plane_id ints under tags 1 to 3.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SArrangePlane
    {
        [ProtoMember(1)] public int carrier_id;
        [ProtoMember(2)] public int grid_id;
        [ProtoMember(3)] public int plane_id;
    }
}
