/*
 * Declares a protobuf-net message of seventeen fields. The ProtoMember numbers, not the names or
 * the field order, fix the wire layout, so a field must keep its number for as long as both sides
 * exchange it.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class PBMarchInfo
    {
        [ProtoMember(1)] public int state;
        [ProtoMember(2)] public int getCount;
        [ProtoMember(3)] public float curTime;
        [ProtoMember(4)] public float targetTime;
        [ProtoMember(5)] public int marchType;
        /// <summary>
        /// This is a nested PBPoint message. When its tag is absent from the data, protobuf-net
        /// leaves it null, and origin behaves the same way.
        /// </summary>
        [ProtoMember(6)] public PBPoint target;
        [ProtoMember(7)] public int marchId;
        [ProtoMember(8)] public long roleId;
        [ProtoMember(9)] public string heroName;
        [ProtoMember(10)] public string originAllianceTag;
        [ProtoMember(11)] public string icon; // a MarchIcon id, or an alliance emblem's name
        [ProtoMember(12)] public PBPoint origin;
        [ProtoMember(13)] public long rallyId;
        [ProtoMember(14)] public int formationId;
        [ProtoMember(15)] public float pixelX;
        [ProtoMember(16)] public float pixelY;
        [ProtoMember(17)] public float speed;
    }
}
