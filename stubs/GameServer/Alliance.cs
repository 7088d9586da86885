// Stand-in for the game's login and game server: the player's alliance (the world holds no alliances yet).
using net_pb;

namespace GameServer
{
    public static class Alliance
    {
        /// <summary>A part of the player's alliance (members, gifts, helps, tower requests): empty, as the player is in none.</summary>
        public static void PartList(Connection c, C2SGetAlliacnePartList msg)
        {
            c.Send(new S2CAlliancePart { part = msg.part });
        }
    }
}
