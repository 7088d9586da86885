using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A page of an alliance's board, newest first, and how many comments the board holds.
    /// </summary>
    [ProtoContract]
    public class S2CAllianceCommentList
    {
        [ProtoMember(1)] public long alliance_id;
        [ProtoMember(2)] public List<PBAllianceComment> comments = new List<PBAllianceComment>();
        [ProtoMember(3)] public int total;
    }
}
