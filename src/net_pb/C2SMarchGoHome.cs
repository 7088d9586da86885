using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Calls a march back home.
    /// </summary>
    [ProtoContract]
    public class C2SMarchGoHome
    {
        [ProtoMember(1)] public int march_id;
    }
}
