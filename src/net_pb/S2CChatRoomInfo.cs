using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A chat room.
    /// </summary>
    [ProtoContract]
    public class S2CChatRoomInfo
    {
        [ProtoMember(1)] public long id;
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public string welcomeMessage;
        [ProtoMember(4)] public List<PBChatMessage> message = new List<PBChatMessage>(); // the lines kept for the room
    }
}
