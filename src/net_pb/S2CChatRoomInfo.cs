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
    }
}
