/*
 * Protobuf message with a type, integer x and y, and a role_id.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SAddTrackingPosRoleId
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public int x;
        [ProtoMember(3)] public int y;
        [ProtoMember(4)] public long role_id;
    }
}
