using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Asks for a player's own places in the rankings.
    /// </summary>
    [ProtoContract]
    public class C2SUserRanking
    {
        [ProtoMember(1)] public long role_id;
    }
}
