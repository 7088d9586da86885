using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Asks for a page of an alliance's board (page 1 the newest); the answer is S2CAllianceCommentList.
    /// </summary>
    [ProtoContract]
    public class C2SAllianceGetCommentList
    {
        [ProtoMember(1)] public long alliance_id;
        [ProtoMember(2)] public int page;
    }
}
