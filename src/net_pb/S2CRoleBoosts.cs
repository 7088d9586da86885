using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The player's boost totals (Game.RoleBoostsBufferMgr): key the RoleBoosts id, value the amount.
    /// </summary>
    [ProtoContract]
    public class S2CRoleBoosts
    {
        [ProtoMember(1)] public List<PBIntKeyValue> boosts = new List<PBIntKeyValue>();
    }
}
