/*
 * A protobuf-net message wrapping one repeated PBReward field under tag 1.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class PBRewardList
    {
        [ProtoMember(1)] public List<PBReward> reward = new List<PBReward>();
    }
}
