using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A player who invited the player to be friends.
    /// </summary>
    [ProtoContract]
    public class S2CFriendApply
    {
        [ProtoMember(1)] public long invite_id;
        [ProtoMember(2)] public long user_id;
        [ProtoMember(3)] public string name;
        [ProtoMember(4)] public string avatar;
        [ProtoMember(5)] public string alliance_Tag;
    }
}
