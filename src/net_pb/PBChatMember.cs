using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A player who joined a chat room.
    /// </summary>
    [ProtoContract]
    public class PBChatMember
    {
        [ProtoMember(1)] public long chatRoomId;
        [ProtoMember(2)] public string role_name;
        [ProtoMember(3)] public string aliance_tag;
        [ProtoMember(4)] public int join_time; // unix seconds
    }
}
