using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Marches (the reinforcements of a wonder).
    /// </summary>
    [ProtoContract]
    public class S2CMarches
    {
        [ProtoMember(1)] public List<PBMarchInfo> marches = new List<PBMarchInfo>();
    }
}
