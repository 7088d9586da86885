/*
 * A protobuf-net message with a name, a level, a 64-bit exp and an avatar string.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class S2CHeroInfo
    {
        [ProtoMember(1)] public string name;
        [ProtoMember(2)] public int level;
        [ProtoMember(3)] public long exp;
        [ProtoMember(4)] public string avatar;
    }
}
