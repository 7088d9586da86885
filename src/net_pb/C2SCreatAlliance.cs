/*
 * Protobuf message with three strings, name, tag and symbol, under tags 1 to 3.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SCreatAlliance
    {
        [ProtoMember(1)] public string name;
        [ProtoMember(2)] public string tag;
        [ProtoMember(3)] public string symbol;
    }
}
