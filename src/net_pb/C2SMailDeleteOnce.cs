/*
 * Protobuf message carrying a tip int and a repeated list of mail ids that starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SMailDeleteOnce
    {
        [ProtoMember(1)] public int tip;
        [ProtoMember(2)] public List<long> ids = new List<long>();
    }
}
