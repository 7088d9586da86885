using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Turns the automatic defence on (1) or off (0).
    /// </summary>
    [ProtoContract]
    public class C2SAutoDefenceState
    {
        [ProtoMember(1)] public int state;
    }
}
