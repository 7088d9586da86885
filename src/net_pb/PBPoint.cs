/*
 * A protobuf-net message holding one integer x,y pair under tags 1 and 2.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class PBPoint
    {
        [ProtoMember(1)] public int x;
        [ProtoMember(2)] public int y;
    }
}
