using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The answer to C2SAllianceBuyItem: result 0 or a Text id, the item bought and the alliance points left.
    /// </summary>
    [ProtoContract]
    public class S2CAllianceBuyItem
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public int item_id;
        [ProtoMember(3)] public long loyalty;
    }
}
