using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The alliance of the march's owner.
    /// </summary>
    [ProtoContract]
    public class PBWatchTroop
    {
        [ProtoMember(1)] public string alliance_name;
    }
}
