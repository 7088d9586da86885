/*
 * Protobuf contract without members; it serializes to an empty body.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SQuitWorld
    {
    }
}
