using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The leader of a side of a fight.
    /// </summary>
    [ProtoContract]
    public class S2CFightLeader
    {
        [ProtoMember(1)] public long roleId;
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public string allanceTag;
        [ProtoMember(4)] public int airCraftId; // the carrier's CVData id
        [ProtoMember(5)] public int level;
        [ProtoMember(6)] public long exp;
        [ProtoMember(7)] public int currentHp;
        [ProtoMember(8)] public int formationId;
        [ProtoMember(9)] public int pirateId; // 0 or -1 when the side is not pirates
        [ProtoMember(10)] public PBPoint point;
        [ProtoMember(11)] public PBRewardList rewards;
        [ProtoMember(12)] public List<PBIntKeyValue> total = new List<PBIntKeyValue>(); // Troop id to ships sent
        [ProtoMember(13)] public List<PBIntKeyValue> lost = new List<PBIntKeyValue>(); // Troop id to ships lost
        [ProtoMember(14)] public PBIntKeyValues boosts; // null when the report does not show the side's boosts
    }
}
