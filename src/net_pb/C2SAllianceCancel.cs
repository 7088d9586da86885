/*
 * Protobuf message carrying a single alliance name string under tag 1.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SAllianceCancel
    {
        [ProtoMember(1)] public string name;
    }
}
