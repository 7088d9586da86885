using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Whether the first peace shield holds (1) or not (0).
    /// </summary>
    [ProtoContract]
    public class S2CIsFristPeaceTime
    {
        [ProtoMember(1)] public int index;
    }
}
