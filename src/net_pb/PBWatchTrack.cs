using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A tracking of a player's city.
    /// </summary>
    [ProtoContract]
    public class PBWatchTrack
    {
        [ProtoMember(1)] public long trackRoleId;
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public PBPoint point;
        [ProtoMember(4)] public int countryId;
        [ProtoMember(5)] public string allianceName;
        [ProtoMember(6)] public string allianceTag;
        [ProtoMember(7)] public float time; // seconds tracked
        [ProtoMember(8)] public float totalTime; // seconds the tracking lasts
    }
}
