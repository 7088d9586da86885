using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A request that the server refused: the Text id of why (-10100 not enough gold ...).
    /// </summary>
    [ProtoContract]
    public class S2CError
    {
        [ProtoMember(1)] public int text_id;
    }
}
