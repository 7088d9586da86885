/*
 * Protobuf message naming a tracked role by id and PBPoint, with its name, country, and alliance
 * name and tag.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SAddTracking
    {
        [ProtoMember(1)] public long track_role_id;
        [ProtoMember(2)] public PBPoint point;
        [ProtoMember(3)] public string name;
        [ProtoMember(4)] public int country_id;
        [ProtoMember(5)] public string alliance_name;
        [ProtoMember(6)] public string alliance_tag;
    }
}
