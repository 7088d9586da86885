/*
 * Protobuf message with account, server_id, role_id and devicecode under tags 1 to 4.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SLoginAuth
    {
        [ProtoMember(1)] public string account;
        [ProtoMember(2)] public int server_id;
        [ProtoMember(3)] public long role_id;
        [ProtoMember(4)] public string devicecode;
    }
}
