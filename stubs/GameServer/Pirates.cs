// Stand-in for the game's login and game server: the pirate bases on the world map, the fleet each base fights with, and the pirate each fleet slot of a role hunts.
using System;
using System.Collections.Generic;
using net_pb;

namespace GameServer
{
    public class Pirates
    {
        public const int Slots = 4;

        /// <summary>The pirate bases: server id, tile and PirateData id.</summary>
        public List<int[]> bases = new List<int[]>();
        /// <summary>Each role's wanted pirate by fleet slot (1 to 4), by role id.</summary>
        public Dictionary<long, Dictionary<int, int>> wanted = new Dictionary<long, Dictionary<int, int>>();

        /// <summary>piratebase &lt;server&gt; &lt;x&gt; &lt;y&gt; &lt;pirate id&gt; | wanted &lt;role&gt; &lt;slot&gt; &lt;pirate id&gt;</summary>
        public void Load(string[] f)
        {
            if (f[0] == "piratebase")
            {
                bases.Add(new int[] { int.Parse(f[1]), int.Parse(f[2]), int.Parse(f[3]), int.Parse(f[4]) });
            }
            else
            {
                WantedOf(long.Parse(f[1]))[int.Parse(f[2])] = int.Parse(f[3]);
            }
        }

        Dictionary<int, int> WantedOf(long roleId)
        {
            Dictionary<int, int> slots;
            if (!wanted.TryGetValue(roleId, out slots))
            {
                slots = new Dictionary<int, int>();
                wanted[roleId] = slots;
            }
            return slots;
        }

        /// <summary>
        /// A slot hunts another pirate (id = faction * 21 + level, level 1 to 21): every slot of the
        /// role is sent back with the nearest base of its pirate. A slot outside 1 to 4 or a pirate
        /// id that is no pirate is refused.
        /// </summary>
        public static void WantedUpdate(Connection c, C2SPirateWantedUpdate msg)
        {
            if (c.role == null)
            {
                return;
            }
            if (msg.formation_id < 1 || msg.formation_id > Slots || msg.pirate_id < 1 || msg.pirate_id > 63)
            {
                c.Send(new S2CError { text_id = -127020 });
                return;
            }
            c.World.pirates.WantedOf(c.role.role_id)[msg.formation_id] = msg.pirate_id;
            SendWanted(c);
        }

        /// <summary>
        /// On entering the world the role gets the pirate bases of its server (S2CPirate type 0, a pirate
        /// at rest on its tile: level and faction from the pirate id) and the pirate each of its slots
        /// hunts (a slot it never set keeps the default).
        /// </summary>
        public static void GetPirates(Connection c, C2SGetPirates msg)
        {
            if (c.role != null)
            {
                foreach (int[] b in c.World.pirates.bases)
                {
                    if (b[0] == c.role.server_id)
                    {
                        PBPoint tile = new PBPoint { x = b[1], y = b[2] };
                        c.Send(new S2CPirate { type = 0, origin = tile, targe = tile, level = Level(b[3]), num = (b[3] - 1) / 21 });
                    }
                }
                SendWanted(c);
            }
        }

        /// <summary>
        /// Sends every slot of the role with the nearest base of its pirate; a slot the role never set
        /// hunts the WantedByDefault table's pirate of the slot.
        /// </summary>
        static void SendWanted(Connection c)
        {
            Pirates pirates = c.World.pirates;
            PBPoint city = c.World.CityOf(c.role).point;
            Dictionary<int, int> wanted = pirates.WantedOf(c.role.role_id);
            for (int slot = 1; slot <= Slots; slot++)
            {
                int pirateId;
                if (!wanted.TryGetValue(slot, out pirateId))
                {
                    pirateId = Tables.Int(Tables.Row("WantedByDefault", slot), "PirateID");
                }
                c.Send(new S2CPirateWanted { formation_id = slot, pirate_id = pirateId, point = pirates.Nearest(c.role.server_id, city, pirateId) });
            }
        }

        /// <summary>The pirate id of the base on the tile (x, y) of the server, or 0 when none is there.</summary>
        public int IdAt(int serverId, int x, int y)
        {
            int[] b = bases.Find(p => p[0] == serverId && p[1] == x && p[2] == y);
            return b == null ? 0 : b[3];
        }

        /// <summary>
        /// A pirate's fleet as PirateData gives it: each of its Troops (ship:count) in the grid whose
        /// Cell_ column holds that ship.
        /// </summary>
        public static S2CWarShipFormation Fleet(int pirateId)
        {
            Dictionary<string, string> row = Tables.Row("PirateData", pirateId);
            S2CWarShipFormation fleet = new S2CWarShipFormation();
            foreach (string troop in row["Troops"].Split(','))
            {
                string[] kv = troop.Split(':');
                int grid = 1;
                while (grid < 9 && row["Cell_" + grid] != kv[0])
                {
                    grid++;
                }
                fleet.ship.Add(new S2CGridWarShip { gridId = grid, warShipId = int.Parse(kv[0]), num = int.Parse(kv[1]) });
            }
            return fleet;
        }

        /// <summary>The pirate's side of a fight leads with its own carrier (CV_ID) at its level (CV_LV).</summary>
        public static void Lead(S2CFightRole side, int pirateId)
        {
            Dictionary<string, string> row = Tables.Row("PirateData", pirateId);
            side.member[0].troopId = Tables.Int(row, "CV_ID");
            side.level = Tables.Int(row, "CV_LV");
        }

        /// <summary>The level (1 to 21) of a pirate id.</summary>
        public static int Level(int pirateId)
        {
            return (pirateId - 1) % 21 + 1;
        }

        PBPoint Nearest(int serverId, PBPoint from, int pirateId)
        {
            PBPoint best = new PBPoint();
            long bestDistance = long.MaxValue;
            foreach (int[] b in bases)
            {
                if (b[0] != serverId || b[3] != pirateId)
                {
                    continue;
                }
                long dx = b[1] - from.x, dy = b[2] - from.y;
                if (dx * dx + dy * dy < bestDistance)
                {
                    bestDistance = dx * dx + dy * dy;
                    best = new PBPoint { x = b[1], y = b[2] };
                }
            }
            return best;
        }
    }
}
