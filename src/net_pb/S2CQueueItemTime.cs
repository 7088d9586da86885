using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Until when (unix seconds, 0 never opened) the second building queue, opened with an item,
    /// holds.
    /// </summary>
    [ProtoContract]
    public class S2CQueueItemTime
    {
        [ProtoMember(1)] public long item_time;
    }
}
