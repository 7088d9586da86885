/*
 * Protobuf message holding a repeated list of long ids that starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class PBLongs
    {
        [ProtoMember(1)] public List<long> ids = new List<long>();
    }
}
