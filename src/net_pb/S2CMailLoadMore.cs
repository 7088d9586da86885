using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Older mails of a group, the answer to C2SLoadMoreGroup.
    /// </summary>
    [ProtoContract]
    public class S2CMailLoadMore
    {
        [ProtoMember(1)] public S2CGroupMail group;
    }
}
