using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The answer to C2SAlliancePostComment: result 0 and the comment posted, or a Text id.
    /// </summary>
    [ProtoContract]
    public class S2CAlliancePostComment
    {
        [ProtoMember(1)] public int result;
        [ProtoMember(2)] public PBAllianceComment comment;
    }
}
