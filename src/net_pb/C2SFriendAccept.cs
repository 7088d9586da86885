using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Accepts a player's friend request.
    /// </summary>
    [ProtoContract]
    public class C2SFriendAccept
    {
        [ProtoMember(1)] public long role_id;
    }
}
