/*
 * A protobuf-net message wrapping one repeated string field under tag 1.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class PBStrings
    {
        [ProtoMember(1)] public List<string> values = new List<string>();
    }
}
