/*
 * Protobuf message of three ints, arg1 to arg3, under tags 1 to 3.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class PBArg3
    {
        [ProtoMember(1)] public int arg1;
        [ProtoMember(2)] public int arg2;
        [ProtoMember(3)] public int arg3;
    }
}
