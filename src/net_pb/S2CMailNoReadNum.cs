using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The unread (or total) mails of each group.
    /// </summary>
    [ProtoContract]
    public class S2CMailNoReadNum
    {
        [ProtoMember(1)] public List<S2CGroupMailNoReadNum> entry = new List<S2CGroupMailNoReadNum>();
    }
}
