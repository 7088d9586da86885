/*
 * Protobuf message carrying one item_id int under tag 1.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SItemBuy
    {
        [ProtoMember(1)] public int item_id;
    }
}
