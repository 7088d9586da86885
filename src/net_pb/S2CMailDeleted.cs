using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Mails that were deleted.
    /// </summary>
    [ProtoContract]
    public class S2CMailDeleted
    {
        [ProtoMember(1)] public PBLongs ids;
    }
}
