using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Ships in one grid of a formation.
    /// </summary>
    [ProtoContract]
    public class S2CGridWarShip
    {
        [ProtoMember(1)] public int gridId;
        [ProtoMember(2)] public int warShipId;
        [ProtoMember(3)] public int num;
    }
}
