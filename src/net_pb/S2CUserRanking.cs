using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The answer to C2SUserRanking: the player's place (value) in each player ranking (key, a Stats id) it is in.
    /// </summary>
    [ProtoContract]
    public class S2CUserRanking
    {
        [ProtoMember(1)] public List<PBIntKeyValue> rankings = new List<PBIntKeyValue>();
    }
}
