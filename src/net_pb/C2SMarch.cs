/*
 * Protobuf march message carrying a target both as integer x and y and as a PBPoint, plus role,
 * user, formation, pirate and rally_time fields.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SMarch
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public int x;
        [ProtoMember(3)] public int y;
        [ProtoMember(4)] public long role_id;
        [ProtoMember(5)] public long user_id;
        [ProtoMember(6)] public int formation_id;
        [ProtoMember(7)] public int pirate_id;
        [ProtoMember(8)] public PBPoint point;
        [ProtoMember(9)] public int rally_time;
    }
}
