using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A gift in the alliance gift box.
    /// </summary>
    [ProtoContract]
    public class PBAllianceGift
    {
        [ProtoMember(1)] public int index;
        [ProtoMember(2)] public int type; // gift quality, matched with AllianceGift QualityID
        [ProtoMember(3)] public int level;
        [ProtoMember(4)] public int got_item_id;
        [ProtoMember(5)] public int num;
        [ProtoMember(6)] public int source; // AllianceInfo text id of the source line
        [ProtoMember(7)] public List<string> source_args = new List<string>();
        [ProtoMember(8)] public int state; // 0 can be claimed, otherwise claimed
        [ProtoMember(9)] public long expire_time; // unix seconds
    }
}
