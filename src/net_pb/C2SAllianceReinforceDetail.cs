using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Asks for the fleet that defends a player's city; the answer is S2CDefendWarshipFormation.
    /// </summary>
    [ProtoContract]
    public class C2SAllianceReinforceDetail
    {
        [ProtoMember(1)] public long role_id;
    }
}
