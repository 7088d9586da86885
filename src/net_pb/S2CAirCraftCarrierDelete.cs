using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A carrier that the player no longer has (sold).
    /// </summary>
    [ProtoContract]
    public class S2CAirCraftCarrierDelete
    {
        [ProtoMember(1)] public int produceId;
    }
}
