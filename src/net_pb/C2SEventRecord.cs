using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Asks for the past events of an event type.
    /// </summary>
    [ProtoContract]
    public class C2SEventRecord
    {
        [ProtoMember(1)] public int type;
    }
}
