using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A mail that was read (MailMgr.S2CMailOpenStateUpdate).
    /// </summary>
    [ProtoContract]
    public class S2CMailOpened
    {
        [ProtoMember(1)] public S2CMaillInfo mail;
    }
}
