using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The most ships that each grid of a rally or reinforcement can take: key the grid, value the count.
    /// </summary>
    [ProtoContract]
    public class S2CPlayerMaxReinforces
    {
        [ProtoMember(1)] public List<PBIntKeyValue> grids = new List<PBIntKeyValue>();
    }
}
