using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Takes back a friend request that the player sent.
    /// </summary>
    [ProtoContract]
    public class C2SFriendRevoke
    {
        [ProtoMember(1)] public long role_id;
    }
}
