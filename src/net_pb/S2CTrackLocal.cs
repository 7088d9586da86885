using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A player that is tracked, or a tracking that was asked for.
    /// </summary>
    [ProtoContract]
    public class S2CTrackLocal
    {
        [ProtoMember(1)] public int target; // 0 none found
        [ProtoMember(2)] public long track_role_id;
        [ProtoMember(3)] public string name;
        [ProtoMember(4)] public PBPoint point;
        [ProtoMember(5)] public int countryId;
        [ProtoMember(6)] public string allianceName;
        [ProtoMember(7)] public string allianceTag;
    }
}
