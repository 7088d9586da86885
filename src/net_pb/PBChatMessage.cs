using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A chat line.
    /// </summary>
    [ProtoContract]
    public class PBChatMessage
    {
        [ProtoMember(1)] public int type; // channel: 1 kingdom, 2 alliance, 3 chat room, 4 private (ChatRoomChat, ChatUI)
        [ProtoMember(2)] public long role_id;
        [ProtoMember(3)] public long userId;
        [ProtoMember(4)] public string role_name;
        [ProtoMember(5)] public string aliance_tag;
        [ProtoMember(6)] public string avatar;
        [ProtoMember(7)] public string content;
        [ProtoMember(8)] public int display_type; // 0 plain content, else a system line built from display_content and display_param
        [ProtoMember(9)] public List<int> display_content = new List<int>();
        [ProtoMember(10)] public List<string> display_param = new List<string>();
        [ProtoMember(11)] public long time; // unix seconds
        [ProtoMember(12)] public int titleId;
        [ProtoMember(13)] public bool vipActive;
        [ProtoMember(14)] public int vip_level;
        [ProtoMember(15)] public long mail_id; // above 0 when the line shares a mail
        [ProtoMember(16)] public long chatRoomId;
        [ProtoMember(17)] public long chatToRole;
    }
}
