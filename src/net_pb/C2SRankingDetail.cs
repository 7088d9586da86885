using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Asks for the rankers of one statistic: type flag 1 players, 2 alliances, and the Stats row id.
    /// </summary>
    [ProtoContract]
    public class C2SRankingDetail
    {
        [ProtoMember(1)] public int type_flag;
        [ProtoMember(2)] public int type_id;
    }
}
