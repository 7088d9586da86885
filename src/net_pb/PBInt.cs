/*
 * Protobuf wrapper carrying one int value under tag 1.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class PBInt
    {
        [ProtoMember(1)] public int value;
    }
}
