using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The alert layout's automatic defence switch (1 the alert formation defends the city by itself, 0 not) now.
    /// </summary>
    [ProtoContract]
    public class S2CAutoDefenceState
    {
        [ProtoMember(1)] public int state;
    }
}
