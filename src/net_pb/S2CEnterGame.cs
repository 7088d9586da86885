/*
 * A protobuf-net reply carrying a result code, the role's id, name and server, and a server time
 * in milliseconds.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class S2CEnterGame
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public long role_id;
        [ProtoMember(3)] public string role_name;
        [ProtoMember(4)] public int server_id;
        [ProtoMember(5)] public long server_time; // unix time in milliseconds
    }
}
