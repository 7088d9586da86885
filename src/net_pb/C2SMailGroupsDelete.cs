using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Mail groups that the server deleted: key the group, value the group's argument.
    /// </summary>
    [ProtoContract]
    public class C2SMailGroupsDelete
    {
        [ProtoMember(1)] public List<PBLongIntKeyValue> entry = new List<PBLongIntKeyValue>();
    }
}
