using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// How many mails each group holds (MailMgr.MailGroupCountInit).
    /// </summary>
    [ProtoContract]
    public class S2CMailGroupNum
    {
        [ProtoMember(1)] public List<S2CGroupMailNoReadNum> entry = new List<S2CGroupMailNoReadNum>();
    }
}
