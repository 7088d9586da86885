/*
 * Protobuf message pairing an item_id with a carrier_id, tags 1 and 2.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SItemBuyAndUse
    {
        [ProtoMember(1)] public int item_id;
        [ProtoMember(2)] public int carrier_id;
    }
}
