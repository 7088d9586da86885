using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Rejects a player's friend request.
    /// </summary>
    [ProtoContract]
    public class C2SFriendReject
    {
        [ProtoMember(1)] public long role_id;
    }
}
