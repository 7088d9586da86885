using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The hospital's healing time is up.
    /// </summary>
    [ProtoContract]
    public class C2SWoundCutDownTimeEnd
    {
    }
}
