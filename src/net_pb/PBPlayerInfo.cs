using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A player named in an alliance operation.
    /// </summary>
    [ProtoContract]
    public class PBPlayerInfo
    {
    }
}
