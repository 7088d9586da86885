using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Sets one of the player's switches (a RoleData key) to a value.
    /// </summary>
    [ProtoContract]
    public class C2SPushNotification
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public int value;
        [ProtoMember(3)] public bool notify;
    }
}
