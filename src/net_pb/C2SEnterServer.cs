using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SEnterServer
    {
        [ProtoMember(1)] public long id; // a role id (server_id * 1000000 + n) or a server id
    }
}
