using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Protobuf message holding a repeated PBIntKeyValue list that starts empty.
    /// </summary>
    [ProtoContract]
    public class PBIntKeyValues
    {
        [ProtoMember(1)] public List<PBIntKeyValue> entry = new List<PBIntKeyValue>();
    }
}
