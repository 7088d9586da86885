using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The war report of a mail.
    /// </summary>
    [ProtoContract]
    public class PBFightMail
    {
        [ProtoMember(1)] public long fightId; // -1 nothing to replay
        [ProtoMember(2)] public int attackOrdefen;
        [ProtoMember(3)] public S2CTeam attacker;
        [ProtoMember(4)] public S2CTeam defenser;
    }
}
