using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The alliance's rallies and the defences of its members (the hall of war).
    /// </summary>
    [ProtoContract]
    public class S2CAllianceMarches
    {
        [ProtoMember(1)] public List<PBMarchInfo> rally_marches = new List<PBMarchInfo>();
        [ProtoMember(2)] public List<PBMarchInfo> defend_marches = new List<PBMarchInfo>();
        [ProtoMember(3)] public List<PBMarchTroops> rally_troops = new List<PBMarchTroops>();
        [ProtoMember(4)] public List<PBMarchTroops> defend_troops = new List<PBMarchTroops>();
    }
}
