using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// What stands on one world tile now (type 0 when the tile is empty).
    /// </summary>
    [ProtoContract]
    public class S2CRssInfo
    {
        [ProtoMember(1)] public PBRss rss;
    }
}
