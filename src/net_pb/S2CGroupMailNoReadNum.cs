using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The unread (or total) mails of one group.
    /// </summary>
    [ProtoContract]
    public class S2CGroupMailNoReadNum
    {
        [ProtoMember(1)] public int group;
        [ProtoMember(2)] public long arg;
        [ProtoMember(3)] public int num;
    }
}
