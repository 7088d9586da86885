using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class S2CLogin
    {
        [ProtoMember(1)] public int result; // 0 ok, else a Text id
        [ProtoMember(2)] public int is_bind; // 0 device account (not bound), 1 bound account
        [ProtoMember(3)] public string account;
        [ProtoMember(4)] public int last_server_id;
        [ProtoMember(5)] public List<PBServerInfo> server_list = new List<PBServerInfo>();
        [ProtoMember(6)] public List<PBRoleServer> roles = new List<PBRoleServer>();
    }
}
