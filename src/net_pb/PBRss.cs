/*
 * Declares a protobuf-net message of sixteen tagged fields: role, alliance and tile values,
 * followed by a repeated PBBoostsLimitCount list under tag 16.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// What stands on a world tile.
    /// </summary>
    [ProtoContract]
    public class PBRss
    {
        [ProtoMember(1)] public int state;
        [ProtoMember(2)] public PBPoint point;
        [ProtoMember(3)] public int type;
        [ProtoMember(4)] public long roleId;
        [ProtoMember(5)] public long userId;
        [ProtoMember(6)] public long allianceId;
        [ProtoMember(7)] public string allianceName;
        [ProtoMember(8)] public string allianceTag;
        [ProtoMember(9)] public string roleName;
        [ProtoMember(10)] public string avatar;
        [ProtoMember(11)] public long power;
        [ProtoMember(12)] public long kills;
        [ProtoMember(13)] public int level;
        [ProtoMember(14)] public int wonderId; // WorldBuilding row of a wonder
        [ProtoMember(15)] public long leftCount; // resources left on the tile
        /// <summary>
        /// The list is initialised empty, so a message with no buffs entries decodes to an empty
        /// list rather than null; protobuf-net appends each decoded entry to it.
        /// </summary>
        [ProtoMember(16)] public List<PBBoostsLimitCount> buffs = new List<PBBoostsLimitCount>();
    }
}
