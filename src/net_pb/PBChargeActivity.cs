/*
 * Protobuf contract with no members; it serializes to zero bytes.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class PBChargeActivity
    {
    }
}
