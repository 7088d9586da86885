using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The reward of a mail was taken.
    /// </summary>
    [ProtoContract]
    public class S2CMailReward
    {
        [ProtoMember(1)] public int group;
        [ProtoMember(2)] public long arg;
        [ProtoMember(3)] public long mail_id;
    }
}
