using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Asks for the ranking of an event.
    /// </summary>
    [ProtoContract]
    public class C2SEventRank
    {
        [ProtoMember(1)] public int event_id;
    }
}
