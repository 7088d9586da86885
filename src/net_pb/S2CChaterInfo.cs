using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The card of a player met in chat.
    /// </summary>
    [ProtoContract]
    public class S2CChaterInfo
    {
        [ProtoMember(1)] public long role_id;
        [ProtoMember(2)] public long user_id;
        [ProtoMember(3)] public string name;
        [ProtoMember(4)] public long alliance_id;
        [ProtoMember(5)] public string alliance_name;
        [ProtoMember(6)] public string alliance_tag;
        [ProtoMember(7)] public int alliance_rank; // 1..5 within the alliance; 0 none
        [ProtoMember(8)] public long power;
        [ProtoMember(9)] public long kill;
    }
}
