/*
 * Protobuf mail message with a type, a to_role_id, and title and content strings.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SMailSend
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public long to_role_id;
        [ProtoMember(3)] public string title;
        [ProtoMember(4)] public string content;
    }
}
