// Stand-in for the game's login and game server: the dock's alert layout (go all out, automatic defence).
using net_pb;

namespace GameServer
{
    public static class DockAlert
    {
        static int[] Of(Connection c)
        {
            int[] alert;
            if (!c.World.dockAlerts.TryGetValue(c.role.role_id, out alert))
            {
                alert = new int[2];
                c.World.dockAlerts[c.role.role_id] = alert;
            }
            return alert;
        }

        /// <summary>Sets the go-all-out switch (1 on, 0 off) and answers it.</summary>
        public static void GoAllOut(Connection c, C2SGoAllOutState msg)
        {
            if (c.role == null)
            {
                return;
            }
            int[] alert = Of(c);
            alert[0] = msg.state == 1 ? 1 : 0;
            c.Send(new S2CGoAllOutState { state = alert[0] });
        }

        /// <summary>Sets the automatic defence switch (1 on, 0 off) and answers it.</summary>
        public static void AutoDefence(Connection c, C2SAutoDefenceState msg)
        {
            if (c.role == null)
            {
                return;
            }
            int[] alert = Of(c);
            alert[1] = msg.state == 1 ? 1 : 0;
            c.Send(new S2CAutoDefenceState { state = alert[1] });
        }
    }
}
