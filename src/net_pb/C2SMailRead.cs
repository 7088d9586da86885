using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Reads a mail: it becomes read unless it still holds a reward.
    /// </summary>
    [ProtoContract]
    public class C2SMailRead
    {
        [ProtoMember(1)] public long mail_id;
    }
}
