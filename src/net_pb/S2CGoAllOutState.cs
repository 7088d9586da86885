using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The alert layout's go-all-out switch (1 every formation goes out to defend the city when it is attacked, 0 not) now.
    /// </summary>
    [ProtoContract]
    public class S2CGoAllOutState
    {
        [ProtoMember(1)] public int state;
    }
}
