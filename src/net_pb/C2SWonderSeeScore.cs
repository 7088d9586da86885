using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Asks for the player's score at the wonder.
    /// </summary>
    [ProtoContract]
    public class C2SWonderSeeScore
    {
    }
}
