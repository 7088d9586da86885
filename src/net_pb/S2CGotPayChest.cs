using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The pay level that the player reached with a purchase.
    /// </summary>
    [ProtoContract]
    public class S2CGotPayChest
    {
        [ProtoMember(1)] public int level;
    }
}
