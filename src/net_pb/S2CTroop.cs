/*
 * A protobuf-net message wrapping one repeated S2CTroopInfo list under tag 1.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class S2CTroop
    {
        [ProtoMember(1)] public List<S2CTroopInfo> troops = new List<S2CTroopInfo>();
    }
}
