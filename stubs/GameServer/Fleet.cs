// Stand-in for the game's login and game server: the role's fleet (barracks, formations, carriers, planes), sent on entering and changed by its requests.
using net_pb;

namespace GameServer
{
    public static class Fleet
    {
        /// <summary>Sent when the role enters the game: the warships of its barracks.</summary>
        public static void Enter(Connection c, Role role)
        {
            RoleFleet fleet = c.World.FleetOf(role.role_id);
            S2CBarrackTroops troops = new S2CBarrackTroops();
            foreach (S2CTroopInfo t in fleet.troops)
            {
                troops.troops.Add(new S2CTroopInfo { id = t.id, count = t.count });
            }
            c.Send(troops);
        }
    }
}
