using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A carrier's skills were reset (the answer to C2SResetCVSkill).
    /// </summary>
    [ProtoContract]
    public class S2CResetCVSkill
    {
        [ProtoMember(1)] public int carrier_id;
    }
}
