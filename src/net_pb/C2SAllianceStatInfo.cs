/*
 * Protobuf message with alliance_id and country_id; field tags, not names, identify them.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SAllianceStatInfo
    {
        [ProtoMember(1)] public long alliance_id;
        [ProtoMember(2)] public int country_id;
    }
}
