/*
 * A protobuf-net message pairing an int server id with a 64-bit role id.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class PBRoleServer
    {
        [ProtoMember(1)] public int server_id;
        [ProtoMember(2)] public long role_id;
    }
}
