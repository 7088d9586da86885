using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The player's plane making after a claim: the plane made went to the hangar (it comes before
    /// this as an S2CItemUpdate) and nothing waits any more.
    /// </summary>
    [ProtoContract]
    public class S2CGetPlane
    {
        [ProtoMember(1)] public PBHavePlaneInfo planeInfo;
    }
}
