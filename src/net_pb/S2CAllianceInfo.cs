using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The player's own alliance; null (or id 0) when the player is in none.
    /// </summary>
    [ProtoContract]
    public class S2CAllianceInfo
    {
        [ProtoMember(1)] public PBAlliance alliance;
    }
}
