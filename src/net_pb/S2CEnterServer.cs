/*
 * A protobuf-net reply with a result code, server and role ids, and an address given as an ip
 * string and a port.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class S2CEnterServer
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int server_id;
        [ProtoMember(3)] public long role_id;
        [ProtoMember(4)] public string ip;
        [ProtoMember(5)] public int port;
    }
}
