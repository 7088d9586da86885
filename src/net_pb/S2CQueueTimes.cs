using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The player's queues that started or changed.
    /// </summary>
    [ProtoContract]
    public class S2CQueueTimes
    {
        [ProtoMember(1)] public List<PBQueueTimeInfo> queues = new List<PBQueueTimeInfo>();
    }
}
