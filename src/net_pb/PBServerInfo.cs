/*
 * A protobuf-net message whose is_recommend int carries a 1 or 0 flag.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class PBServerInfo
    {
        [ProtoMember(1)] public int server_id;
        [ProtoMember(2)] public string server_name;
        [ProtoMember(3)] public int is_recommend;
    }
}
