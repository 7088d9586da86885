using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// An alliance's statistics, the answer to C2SAllianceStatInfo: its amounts by Stats id and its places in the rankings by Stats id.
    /// </summary>
    [ProtoContract]
    public class S2CAllianceStat
    {
        [ProtoMember(1)] public long alliance_id;
        [ProtoMember(2)] public List<PBIntLongKeyValue> stats = new List<PBIntLongKeyValue>();
        [ProtoMember(3)] public List<PBIntKeyValue> rankings = new List<PBIntKeyValue>();
    }
}
