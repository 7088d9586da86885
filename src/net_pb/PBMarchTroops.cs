using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The troops of one march in a rally or a defence: key a Troop id, value the count.
    /// </summary>
    [ProtoContract]
    public class PBMarchTroops
    {
        [ProtoMember(1)] public long marchId;
        [ProtoMember(2)] public List<PBIntKeyValue> troops = new List<PBIntKeyValue>();
    }
}
