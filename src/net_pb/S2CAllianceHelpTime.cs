using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The answer to C2SAllianceHelpTime: the help requests the player can still help, the alliance points and the points gained today.
    /// </summary>
    [ProtoContract]
    public class S2CAllianceHelpTime
    {
        [ProtoMember(1)] public List<PBAllianceHelpInfo> helps = new List<PBAllianceHelpInfo>();
        [ProtoMember(2)] public long loyalty;
        [ProtoMember(3)] public int day_loyalty;
    }
}
