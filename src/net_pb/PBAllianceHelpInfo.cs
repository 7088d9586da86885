using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A member's request for help with a queue.
    /// </summary>
    [ProtoContract]
    public class PBAllianceHelpInfo
    {
        [ProtoMember(1)] public long role_id;
        [ProtoMember(2)] public long user_id;
        [ProtoMember(3)] public int queue_type; // 1 building: info is "x;building id;level"
        [ProtoMember(4)] public int queue_index;
        [ProtoMember(5)] public string info;
        [ProtoMember(6)] public int cur_help;
        [ProtoMember(7)] public int help_max;
        [ProtoMember(8)] public long end_time; // unix seconds
    }
}
