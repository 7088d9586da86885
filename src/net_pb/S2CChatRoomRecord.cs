using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Earlier lines of a chat room arrived; the room screen reloads them from Game.ChatMgr.ChatList.
    /// </summary>
    [ProtoContract]
    public class S2CChatRoomRecord
    {
    }
}
