using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A fight: its outcome, both sides, the honor each role won and the rounds to play.
    /// </summary>
    [ProtoContract]
    public class S2CFightResult
    {
        [ProtoMember(1)] public PBFightOutcome result;
        [ProtoMember(2)] public S2CFightRole attaker;
        [ProtoMember(3)] public S2CFightRole defender;
        [ProtoMember(4)] public List<PBLongIntKeyValue> roleLoy = new List<PBLongIntKeyValue>();
        [ProtoMember(5)] public List<S2CFightScript> script = new List<S2CFightScript>();
    }
}
