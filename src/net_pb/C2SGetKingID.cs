/*
 * Protobuf message carrying one server_id int under tag 1.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SGetKingID
    {
        [ProtoMember(1)] public int server_id;
    }
}
