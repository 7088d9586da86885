using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Asks for the player's points in the event of a type.
    /// </summary>
    [ProtoContract]
    public class C2SEventInfo
    {
        [ProtoMember(1)] public int type;
    }
}
