// Stand-in for the game's login and game server: the wonder (the player's wonder score, the king).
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

        /// <summary>
        /// The kingdom's king: the leader of the alliance that holds the wonder once the contest is over
        /// (text 7000); none (0) while the wonder is contested (state 3), held by barbarians (6) or by no one.
        /// </summary>
        public static void KingID(Connection c, C2SGetKingID msg)
        {
            World world = c.World;
            PBRss wonder = world.map.resources.Find(kv => kv.Key == msg.server_id && kv.Value.type == 4).Value;
            PBAlliance alliance = wonder == null || wonder.state == 3 || wonder.state == 6 ? null : world.allianceState.AllianceOf(world, wonder.roleId);
            c.Send(new S2CKingID { server_id = msg.server_id, role_id = alliance == null ? 0 : alliance.role_id });
        }
    }
}
