using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A mail that the player sent.
    /// </summary>
    [ProtoContract]
    public class S2CMailSent
    {
        [ProtoMember(1)] public S2CMaillInfo mail;
    }
}
