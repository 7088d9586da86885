using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A mail.
    /// </summary>
    [ProtoContract]
    public class S2CMaillInfo
    {
        [ProtoMember(1)] public int state;
        [ProtoMember(2)] public long time;
    }
}
