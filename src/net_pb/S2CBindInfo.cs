using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Whether the account is bound: 0 a device account that is not bound, 1 bound.
    /// </summary>
    [ProtoContract]
    public class S2CBindInfo
    {
        [ProtoMember(1)] public int is_bind;
    }
}
