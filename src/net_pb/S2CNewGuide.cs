using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The freshman guide's progress: key the guide, value the step reached (-1 done).
    /// </summary>
    [ProtoContract]
    public class S2CNewGuide
    {
        [ProtoMember(1)] public List<PBIntKeyValue> guides = new List<PBIntKeyValue>();
    }
}
