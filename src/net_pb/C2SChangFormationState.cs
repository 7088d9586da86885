/*
 * Protobuf message holding only a formation_id under tag 1.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SChangFormationState
    {
        [ProtoMember(1)] public int formation_id;
    }
}
