using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The answer to C2SAllianceJoin and to C2SCreatAlliance: result 0 or a Text id; applied 1 when the alliance takes members by application (the player's application waits), 0 when the player joined.
    /// </summary>
    [ProtoContract]
    public class S2CAllianceJoin
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public long alliance_id;
        [ProtoMember(3)] public int applied;
    }
}
