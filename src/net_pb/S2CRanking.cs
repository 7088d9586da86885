using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The top ranker of one statistic.
    /// </summary>
    [ProtoContract]
    public class S2CRanking
    {
        [ProtoMember(1)] public int dataType;
        [ProtoMember(2)] public PBRanker ranker;
    }
}
