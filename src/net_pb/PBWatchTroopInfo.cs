using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The ships of the march.
    /// </summary>
    [ProtoContract]
    public class PBWatchTroopInfo
    {
        [ProtoMember(1)] public S2CAirCraftCarrierMini airCraft;
        [ProtoMember(2)] public List<S2CGridWarShip> typeTroop = new List<S2CGridWarShip>();
    }
}
