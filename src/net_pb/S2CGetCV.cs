using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The player got a carrier of the CVData id (made from its pieces); the carrier itself comes
    /// before it as an S2CAirCraftCarrier.
    /// </summary>
    [ProtoContract]
    public class S2CGetCV
    {
        [ProtoMember(1)] public int info_id;
    }
}
