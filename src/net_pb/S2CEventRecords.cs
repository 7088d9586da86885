using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The past events of one activity.
    /// </summary>
    [ProtoContract]
    public class S2CEventRecords
    {
        [ProtoMember(1)] public List<S2CEventRecord> record = new List<S2CEventRecord>();
        [ProtoMember(2)] public int activityType;
    }
}
