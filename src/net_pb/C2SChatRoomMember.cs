using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Asks for the members of a chat room.
    /// </summary>
    [ProtoContract]
    public class C2SChatRoomMember
    {
        [ProtoMember(1)] public long chatRoomId;
    }
}
