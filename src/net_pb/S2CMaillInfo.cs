using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A mail.
    /// </summary>
    [ProtoContract]
    public class S2CMaillInfo
    {
        [ProtoMember(1)] public int state;
        [ProtoMember(2)] public long time;
        [ProtoMember(3)] public long id;
        [ProtoMember(4)] public int type; // 1 private (a player's), 2 alliance
        [ProtoMember(5)] public int group; // the mail kind: 2, 15 and 16 can hold rewards; 11 and 12 the special groups
        [ProtoMember(6)] public long arg; // the other player, or the alliance, for private and alliance mail
        [ProtoMember(7)] public int branch_type; // a Mail_Type
        [ProtoMember(8)] public string title;
        [ProtoMember(9)] public string content;
        [ProtoMember(10)] public string from;
        [ProtoMember(11)] public string from_alliance;
        [ProtoMember(12)] public string from_avatar;
        [ProtoMember(13)] public long fromer_id;
        [ProtoMember(14)] public string to;
        [ProtoMember(15)] public long to_id;
        [ProtoMember(16)] public bool have_reward;
        [ProtoMember(17)] public bool button_state; // true once the mail's button (join alliance) was used
        [ProtoMember(18)] public int mark;
        [ProtoMember(19)] public string reportType; // a Translation key
        [ProtoMember(20)] public PBMailAccessory accessory;
    }
}
