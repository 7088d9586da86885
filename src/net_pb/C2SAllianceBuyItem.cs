using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Buys an item from the alliance store.
    /// </summary>
    [ProtoContract]
    public class C2SAllianceBuyItem
    {
        [ProtoMember(1)] public int item_id;
    }
}
