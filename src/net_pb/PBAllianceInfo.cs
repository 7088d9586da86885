using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The player's own alliance.
    /// </summary>
    [ProtoContract]
    public class PBAllianceInfo
    {
        [ProtoMember(1)] public string symbol; // the alliance emblem's name
    }
}
