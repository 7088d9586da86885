using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A fight to show: arg1 the fight's script, arg2 the formation, arg3 the position.
    /// </summary>
    [ProtoContract]
    public class S2CShowFight
    {
        [ProtoMember(1)] public PBArg3 fight;
    }
}
