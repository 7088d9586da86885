// Stand-in for the game's login and game server: a role's warships in the barracks, its formations, carriers and planes.
using System.Collections.Generic;
using net_pb;

namespace GameServer
{
    public class RoleFleet
    {
        /// <summary>The warships in the barracks by Ship id; a type listed (even at 0) is unlocked.</summary>
        public List<S2CTroopInfo> troops = new List<S2CTroopInfo>();
    }
}
