using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The mail groups of a kind.
    /// </summary>
    [ProtoContract]
    public class S2CTypeMail
    {
        [ProtoMember(1)] public List<S2CGroupMail> groupMails = new List<S2CGroupMail>();
    }
}
