using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Asks for earlier lines of a chat room or of a friend's private chat, after the count already shown.
    /// </summary>
    [ProtoContract]
    public class C2SChatRoomRecord
    {
        [ProtoMember(1)] public long id;
        [ProtoMember(2)] public int count;
    }
}
