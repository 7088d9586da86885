using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// World tiles around the viewed area: the asked centre and range, and what stands on each
    /// tile of it that is not empty.
    /// </summary>
    [ProtoContract]
    public class S2CRsses
    {
        [ProtoMember(1)] public int x;
        [ProtoMember(2)] public int y;
        [ProtoMember(3)] public int range;
        [ProtoMember(4)] public List<PBRss> rsses = new List<PBRss>();
    }
}
