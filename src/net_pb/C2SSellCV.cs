/*
 * Protobuf message holding a single carrier_id; renumbering the tag changes the wire format.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SSellCV
    {
        [ProtoMember(1)] public int carrier_id;
    }
}
