using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A friend invitation to the player was accepted or refused: it leaves FriendMgr.BeiyaoqingList.
    /// </summary>
    [ProtoContract]
    public class S2CFriendApplyClosed
    {
        [ProtoMember(1)] public long invite_id;
    }
}
