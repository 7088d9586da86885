using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A world tile whose data changed (or was asked for and has changed hands): what stands on it now.
    /// </summary>
    [ProtoContract]
    public class S2CLandResChange
    {
        [ProtoMember(1)] public PBRss rss;
    }
}
