using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The carrier pieces the player holds: key the piece id, value the count.
    /// </summary>
    [ProtoContract]
    public class S2CCVPieces
    {
        [ProtoMember(1)] public List<PBIntKeyValue> pieces = new List<PBIntKeyValue>();
    }
}
