using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// One of the player's own marches as it is now (sent, under way, fighting, coming home); over is
    /// true when it is home and gone.
    /// </summary>
    [ProtoContract]
    public class S2CPlayerMarchChange
    {
        [ProtoMember(1)] public PBMarchInfo march;
        [ProtoMember(2)] public bool over;
    }
}
