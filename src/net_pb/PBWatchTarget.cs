using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// What a march towards the player intends.
    /// </summary>
    [ProtoContract]
    public class PBWatchTarget
    {
        [ProtoMember(1)] public int intent; // 1 attack, 2 scout, 3 reinforce, 4 resources
        [ProtoMember(2)] public int target; // 1 a rally
        [ProtoMember(3)] public PBPoint point;
    }
}
