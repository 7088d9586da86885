using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A message left on an alliance's board.
    /// </summary>
    [ProtoContract]
    public class PBAllianceComment
    {
        [ProtoMember(1)] public string avatar;
        [ProtoMember(2)] public long save_alliance_id; // above 0 when posted as an alliance
        [ProtoMember(3)] public string save_alliance_tag;
        [ProtoMember(4)] public string save_alliance_name;
        [ProtoMember(5)] public string save_role_name;
        [ProtoMember(6)] public string message;
        [ProtoMember(7)] public int create_time; // unix seconds
    }
}
