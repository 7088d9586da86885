using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Sets the pirate (an id from the PirateData table) that a formation hunts.
    /// </summary>
    [ProtoContract]
    public class C2SPirateWantedUpdate
    {
        [ProtoMember(1)] public int formation_id;
        [ProtoMember(2)] public int pirate_id;
    }
}
