// Stand-in for the game's login and game server: the wonder (the player's wonder score).
using net_pb;

namespace GameServer
{
    public static class Wonder
    {
        /// <summary>The player's wonder score: the BermudaAward row its rewards follow and the points (none yet: row 0, 0 points).</summary>
        public static void SeeScore(Connection c, C2SWonderSeeScore msg)
        {
            if (c.role == null)
            {
                return;
            }
            PBIntKeyValue score;
            if (!c.World.wonderScores.TryGetValue(c.role.role_id, out score))
            {
                score = new PBIntKeyValue();
            }
            c.Send(new S2CWonderSeeScore { score = new PBIntKeyValue { key = score.key, value = score.value } });
        }
    }
}
