using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The players who applied to the player's alliance, and those it invited.
    /// </summary>
    [ProtoContract]
    public class S2CAllianceApplyList
    {
        [ProtoMember(1)] public List<PBPlayerInfo> players = new List<PBPlayerInfo>();
    }
}
