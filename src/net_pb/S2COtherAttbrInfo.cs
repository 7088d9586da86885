/*
 * Declares a protobuf-net message with scalar fields under tags 1 to 10 and two repeated lists
 * under tags 11 and 12: one of PBRoleData and one of PBIntKeyValue.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Another player's attributes.
    /// </summary>
    [ProtoContract]
    public class S2COtherAttbrInfo
    {
        [ProtoMember(1)] public string name;
        [ProtoMember(2)] public string avatar;
        [ProtoMember(3)] public int power;
        [ProtoMember(4)] public long kills;
        [ProtoMember(5)] public int vip_level;
        [ProtoMember(6)] public int title;
        [ProtoMember(7)] public long allianceInd;
        [ProtoMember(8)] public string allianceName;
        [ProtoMember(9)] public string allianceTag;
        [ProtoMember(10)] public int countryId;
        /// <summary>
        /// Both lists start empty, so a message without entries decodes to empty lists rather than
        /// null.
        /// </summary>
        [ProtoMember(11)] public List<PBRoleData> role_datas = new List<PBRoleData>();
        [ProtoMember(12)] public List<PBIntKeyValue> rankings = new List<PBIntKeyValue>();
    }
}
