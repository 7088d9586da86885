using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The targets of an event, lowest first.
    /// </summary>
    [ProtoContract]
    public class S2CEventRewards
    {
        [ProtoMember(1)] public List<PBEventTarget> rewards = new List<PBEventTarget>();
    }
}
