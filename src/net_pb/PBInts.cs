/*
 * Protobuf message holding a repeated list of int ids that starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class PBInts
    {
        [ProtoMember(1)] public List<int> ids = new List<int>();
    }
}
