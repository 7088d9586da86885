using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The fleet that defends a player's city: its carrier, where it stands and how many ships others may add.
    /// </summary>
    [ProtoContract]
    public class S2CDefendWarshipFormation
    {
        [ProtoMember(1)] public S2CAirCraftCarrier aircraftCarrier;
        [ProtoMember(2)] public PBPoint defendPoint;
        [ProtoMember(3)] public int reinforceCapacity;
        [ProtoMember(4)] public int prepareCapacity;
    }
}
