using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A player was taken off the block list.
    /// </summary>
    [ProtoContract]
    public class S2CFriendUnblock
    {
        [ProtoMember(1)] public long role_id;
    }
}
