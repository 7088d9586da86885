using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The player's buffs that hold for a time.
    /// </summary>
    [ProtoContract]
    public class S2CBuffs
    {
        [ProtoMember(1)] public List<PBBoostsLimitCount> buffs = new List<PBBoostsLimitCount>();
    }
}
