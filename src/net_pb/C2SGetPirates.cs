using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Asks for the pirates that attack the player.
    /// </summary>
    [ProtoContract]
    public class C2SGetPirates
    {
    }
}
