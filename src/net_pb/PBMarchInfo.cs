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
        [ProtoMember(6)] public PBPoint target;
    }
}
