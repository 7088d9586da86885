using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The player's charge records (arg1 the pay id, arg2 the total bought, arg3 today's).
    /// </summary>
    [ProtoContract]
    public class S2CChargeUpdate
    {
        [ProtoMember(1)] public PBArg3List arg;
    }
}
