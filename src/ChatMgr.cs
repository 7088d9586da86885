using System.Collections.Generic;
using net_pb;

/// <summary>
/// The chat channels (Game.ChatMgr): the lines kept for each and the unread counts.
/// </summary>
public class ChatMgr
{
    /// <summary>
    /// Lines kept of each channel; older ones go.
    /// </summary>
    public const int MaxLines = 50;

    /// <summary>
    /// The channel that the chat screen shows (PBChatMessage.type; 0 none).
    /// </summary>
    public int type;

    public List<PBChatMessage> KingdomChatList = new List<PBChatMessage>();
    public List<PBChatMessage> AllianceChatList = new List<PBChatMessage>();
    public List<S2CChatRoomInfo> ChatRoomList = new List<S2CChatRoomInfo>();
    /// <summary>The lines of each chat room, by the room's id, oldest first.</summary>
    public Dictionary<long, List<PBChatMessage>> ChatList = new Dictionary<long, List<PBChatMessage>>();
    /// <summary>By chat room id: 1 while the room's welcome line has not been shown yet, 0 after.</summary>
    public Dictionary<long, int> FristIn = new Dictionary<long, int>();

    /// <summary>
    /// Unread lines of each chat room, by room id.
    /// </summary>
    public Dictionary<long, int> Count = new Dictionary<long, int>();

    /// <summary>
    /// Lines to forward that wait until their delay passed (ChatUI sends them).
    /// </summary>
    public List<ChatCacheStruct> ChatCacheList = new List<ChatCacheStruct>();

    public int AllianceChatCount;
    public int ContactChatCount;
    public int ChatRoomChatCount;

    /// <summary>
    /// Keeps a line in its channel's list (a room's line with its room, a private line in
    /// FriendMgr.FriendChatList under the other player); a line of a channel that is not shown
    /// counts as unread.
    /// </summary>
    public void AddMessage(PBChatMessage msg)
    {
        if (msg.type == 3)
        {
            S2CChatRoomInfo room = ChatRoomList.Find(r => r.id == msg.chatRoomId);
            if (room != null)
            {
                room.message.Add(msg);
                if (type != 3)
                {
                    Count[room.id] = (Count.ContainsKey(room.id) ? Count[room.id] : 0) + 1;
                    ChatRoomChatCount++;
                }
            }
            return;
        }
        if (msg.type == 4)
        {
            long other = msg.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id ? msg.chatToRole : msg.role_id;
            if (!Game.FriendMgr.FriendChatList.ContainsKey(other))
            {
                Game.FriendMgr.FriendChatList[other] = new List<PBChatMessage>();
            }
            Game.FriendMgr.FriendChatList[other].Add(msg);
            if (type != 4 && other == msg.role_id)
            {
                ContactChatCount++;
            }
            return;
        }
        List<PBChatMessage> list = msg.type == 2 ? AllianceChatList : KingdomChatList;
        list.Add(msg);
        if (list.Count > MaxLines)
        {
            list.RemoveAt(0);
        }
        if (msg.type == 2 && type != 2)
        {
            AllianceChatCount++;
        }
    }
}
