using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The pirate that a fleet slot hunts now (a PirateData id), and the tile of the nearest base of
    /// that pirate to the player's city (x and y 0 when there is none).
    /// </summary>
    [ProtoContract]
    public class S2CPirateWanted
    {
        [ProtoMember(1)] public int formation_id;
        [ProtoMember(2)] public int pirate_id;
        [ProtoMember(3)] public PBPoint point;
    }
}
