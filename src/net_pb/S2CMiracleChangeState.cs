using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The wonder's tile after its state changed (contest, barbarians ...).
    /// </summary>
    [ProtoContract]
    public class S2CMiracleChangeState
    {
        [ProtoMember(1)] public PBRss rss;
    }
}
