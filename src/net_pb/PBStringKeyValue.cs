/*
 * A protobuf-net message holding one string key and its string value.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class PBStringKeyValue
    {
        [ProtoMember(1)] public string key;
        [ProtoMember(2)] public string value;
    }
}
