using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// One round of a fight's script: each side's ships by grid (pos, num, troopId) after the round.
    /// </summary>
    [ProtoContract]
    public class S2CFightScript
    {
        [ProtoMember(1)] public List<S2CFightMember> attacker = new List<S2CFightMember>();
        [ProtoMember(2)] public List<S2CFightMember> defender = new List<S2CFightMember>();
    }
}
