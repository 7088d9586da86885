/*
 * Protobuf message with two strings; unlike most messages here, alliance_id is a string.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SAlliancePostComment
    {
        [ProtoMember(1)] public string alliance_id;
        [ProtoMember(2)] public string message;
    }
}
