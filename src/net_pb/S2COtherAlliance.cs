using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Another alliance's details.
    /// </summary>
    [ProtoContract]
    public class S2COtherAlliance
    {
        [ProtoMember(1)] public PBAlliance alliance;
    }
}
