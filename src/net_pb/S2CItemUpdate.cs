using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Items whose count changed; a count of 0 means the item is gone.
    /// </summary>
    [ProtoContract]
    public class S2CItemUpdate
    {
        [ProtoMember(1)] public List<PBItem> items = new List<PBItem>();
    }
}
