using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A side of a fight in a war report.
    /// </summary>
    [ProtoContract]
    public class S2CTeam
    {
        [ProtoMember(1)] public S2CFightLeader leader;
        [ProtoMember(2)] public List<S2CFightHelper> helper = new List<S2CFightHelper>();
    }
}
