/*
 * Protobuf chat message with a type and content, plus both to_role_id and chat_room_id fields.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SChatSend
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public string content;
        [ProtoMember(3)] public long to_role_id;
        [ProtoMember(4)] public long chat_room_id;
    }
}
