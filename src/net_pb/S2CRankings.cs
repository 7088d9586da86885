using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The answer to C2SRankings: the first of each player ranking and of each alliance ranking, by Stats id.
    /// </summary>
    [ProtoContract]
    public class S2CRankings
    {
        [ProtoMember(1)] public List<S2CRanking> user_rankings = new List<S2CRanking>();
        [ProtoMember(2)] public List<S2CRanking> alliance_rankings = new List<S2CRanking>();
    }
}
