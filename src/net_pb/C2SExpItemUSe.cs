/*
 * Protobuf message with carrier_id, item_id and an int num under tags 1 to 3.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SExpItemUSe
    {
        [ProtoMember(1)] public int carrier_id;
        [ProtoMember(2)] public int item_id;
        [ProtoMember(3)] public int num;
    }
}
