/*
 * Protobuf message with a single plane_id; its tag number fixes the wire identity.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SPlaneQualityUp
    {
        [ProtoMember(1)] public int plane_id;
    }
}
