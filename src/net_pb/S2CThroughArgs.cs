using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The pass-through argument that a purchase must carry.
    /// </summary>
    [ProtoContract]
    public class S2CThroughArgs
    {
        [ProtoMember(1)] public string arg;
    }
}
