/*
 * Protobuf message wrapping one nested PBChatMessage; a null message writes nothing.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SChatTransSend
    {
        [ProtoMember(1)] public PBChatMessage message;
    }
}
