using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Asks a player to become a friend.
    /// </summary>
    [ProtoContract]
    public class C2SFriendInvite
    {
        [ProtoMember(1)] public long role_id;
        [ProtoMember(2)] public long user_id;
        [ProtoMember(3)] public string name;
        [ProtoMember(4)] public string alliance_tag;
        [ProtoMember(5)] public string avatar;
    }
}
