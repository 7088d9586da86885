/*
 * Declares a protobuf-net message of twenty tagged fields. Resource amounts are 64-bit, the city
 * tile and the plane info are nested messages, and vip_expire_time counts seconds while
 * S2CEnterGame's server_time counts milliseconds.
 */
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The player's role.
    /// </summary>
    [ProtoContract]
    public class S2CRoleInfo
    {
        [ProtoMember(1)] public long role_id;
        [ProtoMember(2)] public long oil;
        [ProtoMember(3)] public long electric;
        [ProtoMember(4)] public long uranium;
        [ProtoMember(5)] public PBPoint point; // the city's tile
        /// <summary>
        /// This is a nested message, so protobuf-net leaves it null when the tag is absent, just as
        /// it does for point.
        /// </summary>
        [ProtoMember(6)] public PBHavePlaneInfo planeInfo;
        [ProtoMember(7)] public long vip_expire_time; // unix seconds
        [ProtoMember(8)] public long gold;
        [ProtoMember(9)] public long loyalty;
        [ProtoMember(10)] public int title;
        [ProtoMember(11)] public long total_charge_gold;
        [ProtoMember(12)] public int change_name_count;
        [ProtoMember(13)] public int vip_level;
        [ProtoMember(14)] public string avatar;
        [ProtoMember(15)] public string city_name;
        [ProtoMember(16)] public int level; // the hero level
        [ProtoMember(17)] public int serverId;
        [ProtoMember(18)] public long chip; // carrier chips
        [ProtoMember(19)] public int skill_point;
        [ProtoMember(20)] public int vip_point;
    }
}
