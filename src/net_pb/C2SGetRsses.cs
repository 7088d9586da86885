using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Asks for what stands on the world tiles within range of the tile (x, y); the answer is S2CRsses.
    /// </summary>
    [ProtoContract]
    public class C2SGetRsses
    {
        [ProtoMember(1)] public int x;
        [ProtoMember(2)] public int y;
        [ProtoMember(3)] public int range;
    }
}
