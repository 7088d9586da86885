using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A chat line that came.
    /// </summary>
    [ProtoContract]
    public class S2CChatMessage
    {
        [ProtoMember(1)] public PBChatMessage msg;
    }
}
