using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// What the watch tower sees of a march towards the player (more with a higher tower).
    /// </summary>
    [ProtoContract]
    public class PBWatchHint
    {
        [ProtoMember(1)] public PBWatchMarch march;
        [ProtoMember(2)] public PBWatchTarget target;
        [ProtoMember(3)] public PBWatchTroop troop;
        [ProtoMember(4)] public PBWatchTroopInfo troopInfo;
    }
}
