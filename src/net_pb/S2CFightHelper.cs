using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A player who helped in a fight (a rally member or a defender's reinforcement).
    /// </summary>
    [ProtoContract]
    public class S2CFightHelper
    {
        [ProtoMember(1)] public long roleId;
        [ProtoMember(2)] public List<PBIntKeyValue> total = new List<PBIntKeyValue>(); // Troop id to ships sent
        [ProtoMember(3)] public List<PBIntKeyValue> lost = new List<PBIntKeyValue>(); // Troop id to ships lost
        [ProtoMember(4)] public PBRewardList rewards;
        [ProtoMember(5)] public int loyalty;
    }
}
