using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// An alliance: the player's own (AlliancesMgr.AllianceInfo, with its gifts, helps and board) or another.
    /// </summary>
    [ProtoContract]
    public class PBAlliance
    {
        [ProtoMember(1)] public long id;
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public string tag;
        [ProtoMember(4)] public string symbol; // the emblem's name
        [ProtoMember(5)] public int country_id;
        [ProtoMember(6)] public int gift_level;
        [ProtoMember(7)] public string introduction;
        [ProtoMember(8)] public long kills;
        [ProtoMember(9)] public long power;
        [ProtoMember(10)] public int recruit_state; // 0 anyone may join, 1 by application
        [ProtoMember(11)] public long role_id; // the leader
        [ProtoMember(12)] public string role_name;
        [ProtoMember(13)] public int members_num;
        [ProtoMember(14)] public List<PBAllianceMember> members = new List<PBAllianceMember>();
        [ProtoMember(15)] public int apply_list_count; // the player's own alliance: applicants waiting
        [ProtoMember(16)] public int total_comment_count;
        [ProtoMember(17)] public PBPoint towerPoint; // null while the alliance has no tower
        [ProtoMember(18)] public List<PBAllianceGift> gifts = new List<PBAllianceGift>();
        [ProtoMember(19)] public List<PBAllianceHelpInfo> helps = new List<PBAllianceHelpInfo>();
    }
}
