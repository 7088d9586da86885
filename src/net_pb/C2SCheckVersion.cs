/*
 * Protobuf message carrying one version string under tag 1.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SCheckVersion
    {
        [ProtoMember(1)] public string version;
    }
}
