using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The slots of the player's city and their buildings.
    /// </summary>
    [ProtoContract]
    public class S2CMainCityInfo
    {
        [ProtoMember(1)] public List<S2CBuildingInfo> building_info = new List<S2CBuildingInfo>();
    }
}
