using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// An item was bought.
    /// </summary>
    [ProtoContract]
    public class S2CItemBuy
    {
        [ProtoMember(1)] public int item_id;
    }
}
