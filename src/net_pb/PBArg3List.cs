/*
 * Protobuf message holding a repeated list of PBArg3 that starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class PBArg3List
    {
        [ProtoMember(1)] public List<PBArg3> args = new List<PBArg3>();
    }
}
