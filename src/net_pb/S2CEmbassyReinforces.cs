using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The marches that allies keep stationed at a player's city (sent after S2CDefendWarshipFormation).
    /// </summary>
    [ProtoContract]
    public class S2CEmbassyReinforces
    {
        [ProtoMember(1)] public List<PBMarchInfo> marches = new List<PBMarchInfo>();
    }
}
