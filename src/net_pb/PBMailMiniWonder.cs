using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The small wonders of a mail: arg1 the building, arg2 and arg3 its tile.
    /// </summary>
    [ProtoContract]
    public class PBMailMiniWonder
    {
        [ProtoMember(1)] public List<PBArg3> idPoint = new List<PBArg3>();
        [ProtoMember(2)] public List<PBReward> rewards = new List<PBReward>();
    }
}
