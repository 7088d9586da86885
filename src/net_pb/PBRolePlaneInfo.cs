using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The player's plane making: opt 0 when no plane waits to be claimed.
    /// </summary>
    [ProtoContract]
    public class PBRolePlaneInfo
    {
        [ProtoMember(1)] public int opt;
    }
}
