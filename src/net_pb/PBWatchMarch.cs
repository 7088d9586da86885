using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The march that the watch tower sees.
    /// </summary>
    [ProtoContract]
    public class PBWatchMarch
    {
        [ProtoMember(1)] public string owner; // the player's name
        [ProtoMember(2)] public PBPoint point; // where it comes from
        [ProtoMember(3)] public float currTime; // seconds on the way
        [ProtoMember(4)] public float targetTime; // seconds the whole way takes
        [ProtoMember(5)] public List<PBIntKeyValue> rss = new List<PBIntKeyValue>(); // resources it carries: key the type (2 uranium, 3 electric, 4 oil)
    }
}
