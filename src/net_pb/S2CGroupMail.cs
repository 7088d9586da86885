using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The mails of one group (group: the mail kind; arg: the other player or the alliance for private and alliance mail).
    /// </summary>
    [ProtoContract]
    public class S2CGroupMail
    {
        [ProtoMember(1)] public int group;
        [ProtoMember(2)] public long arg;
        [ProtoMember(3)] public List<S2CMaillInfo> mails = new List<S2CMaillInfo>();
    }
}
