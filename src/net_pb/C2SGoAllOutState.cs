using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Turns sending every fleet out to defend on (1) or off (0).
    /// </summary>
    [ProtoContract]
    public class C2SGoAllOutState
    {
        [ProtoMember(1)] public int state;
    }
}
