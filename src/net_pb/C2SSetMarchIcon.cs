using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Sets the icon that a march shows on the world map.
    /// </summary>
    [ProtoContract]
    public class C2SSetMarchIcon
    {
        [ProtoMember(1)] public string march_id;
        [ProtoMember(2)] public string icon;
    }
}
