/*
 * Protobuf message holding a list of S2CPayReward entries as field 1.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class S2CPayRewards
    {
        /// <summary>
        /// Starts empty, so a message without rewards still has a non-null list.
        /// </summary>
        [ProtoMember(1)] public List<S2CPayReward> payReward = new List<S2CPayReward>();
    }
}
