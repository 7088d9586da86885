using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A mail that a player shared in chat, asked for by C2SShareMail (MailMgr.OpenShareMail).
    /// </summary>
    [ProtoContract]
    public class S2CShareMail
    {
        [ProtoMember(1)] public S2CMaillInfo mail;
    }
}
