using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Asks for the top rankers of every statistic.
    /// </summary>
    [ProtoContract]
    public class C2SRankings
    {
    }
}
