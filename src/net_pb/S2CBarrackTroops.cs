using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Ship types whose count in the barracks changed.
    /// </summary>
    [ProtoContract]
    public class S2CBarrackTroops
    {
        [ProtoMember(1)] public List<S2CTroopInfo> troops = new List<S2CTroopInfo>();
    }
}
