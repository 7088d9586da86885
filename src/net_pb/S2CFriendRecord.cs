using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Earlier private lines with a friend arrived; the chat screen reloads them from Game.FriendMgr.FriendChatList.
    /// </summary>
    [ProtoContract]
    public class S2CFriendRecord
    {
    }
}
