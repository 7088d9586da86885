using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// One row of a ranking: a player, or an alliance for alliance rankings.
    /// </summary>
    [ProtoContract]
    public class PBRanker
    {
        [ProtoMember(1)] public string role_name;
        [ProtoMember(2)] public string aliance_tag;
        [ProtoMember(3)] public string aliance_name;
        [ProtoMember(4)] public long value;
        [ProtoMember(5)] public long role_id;
        [ProtoMember(6)] public long user_id;
        [ProtoMember(7)] public string avatar;
        [ProtoMember(8)] public long allianceId;
        [ProtoMember(9)] public string aliance_icon; // the alliance emblem texture name
    }
}
