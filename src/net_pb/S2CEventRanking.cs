using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The ranking of an event, first place first.
    /// </summary>
    [ProtoContract]
    public class S2CEventRanking
    {
        [ProtoMember(1)] public List<PBRanker> ranking = new List<PBRanker>();
    }
}
