using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The rankers of one statistic, best first.
    /// </summary>
    [ProtoContract]
    public class S2CRankingDetail
    {
        [ProtoMember(1)] public List<PBRanker> ranker = new List<PBRanker>();
        [ProtoMember(2)] public int myRanking; // the player's (or the alliance's) place; 0 unranked
    }
}
