/*
 * Protobuf message with two strings, goods_id and through_arg, under tags 1 and 2.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2STestBuy
    {
        [ProtoMember(1)] public string goods_id;
        [ProtoMember(2)] public string through_arg;
    }
}
