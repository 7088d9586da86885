using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Changed entries of the player's role data.
    /// </summary>
    [ProtoContract]
    public class S2CRoleData
    {
        [ProtoMember(1)] public List<PBRoleData> datas = new List<PBRoleData>();
    }
}
