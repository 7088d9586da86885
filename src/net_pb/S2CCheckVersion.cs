/*
 * A protobuf-net reply carrying an integer result code and a version string.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class S2CCheckVersion
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public string version;
    }
}
