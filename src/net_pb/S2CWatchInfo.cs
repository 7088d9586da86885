using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// An entry of the watch tower: a march towards the player (type 1, hint) or a tracking (track).
    /// </summary>
    [ProtoContract]
    public class S2CWatchInfo
    {
        [ProtoMember(1)] public long id;
        [ProtoMember(2)] public int type; // 1 a march (hint), 2 a tracking (track)
        [ProtoMember(3)] public PBWatchHint hint;
        [ProtoMember(4)] public PBWatchTrack track;
    }
}
