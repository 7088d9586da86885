/*
 * Protobuf message carrying one formation_id int under tag 1.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SAutoAddFormation
    {
        [ProtoMember(1)] public int formation_id;
    }
}
