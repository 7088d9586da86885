using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Asks how many ships a player's city can still take as reinforcements; the answer is S2CPlayerMaxReinforces.
    /// </summary>
    [ProtoContract]
    public class C2SAllianceWonderReinforceMax
    {
        [ProtoMember(1)] public long role_id;
        [ProtoMember(2)] public long user_id;
    }
}
