using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// One past event: its type, when it ran and its final ranking.
    /// </summary>
    [ProtoContract]
    public class S2CEventRecord
    {
        [ProtoMember(1)] public int activity_type;
        [ProtoMember(2)] public int event_type;
        [ProtoMember(3)] public string event_time;
        [ProtoMember(4)] public List<PBRanker> ranking = new List<PBRanker>();
    }
}
