// Stand-in for the game's login and game server: the world map's tiles (cities from the roles' points, resource tiles and pirate bases from world.txt).
using System;
using System.Collections.Generic;
using net_pb;

namespace GameServer
{
    public class WorldMap
    {
        /// <summary>The resource tiles of every server: the server id and the tile (a role collecting it in roleId).</summary>
        public List<KeyValuePair<int, PBRss>> resources = new List<KeyValuePair<int, PBRss>>();

        /// <summary>rss &lt;server&gt; &lt;x&gt; &lt;y&gt; &lt;type 7-10&gt; &lt;level&gt; &lt;amount left&gt; [&lt;collecting role&gt;]</summary>
        public void Load(string[] f)
        {
            PBRss rss = new PBRss { point = new PBPoint { x = int.Parse(f[2]), y = int.Parse(f[3]) }, type = int.Parse(f[4]), level = int.Parse(f[5]), leftCount = long.Parse(f[6]) };
            if (f.Length > 7)
            {
                rss.roleId = long.Parse(f[7]);
                rss.state = 7; // collecting (MarchState.MARCH_STATE_COLLECT1)
            }
            resources.Add(new KeyValuePair<int, PBRss>(int.Parse(f[1]), rss));
        }

        /// <summary>wonder &lt;server&gt; &lt;x&gt; &lt;y&gt; &lt;state: 3 contested, 6 barbarians&gt; [&lt;holding role&gt;]: the wonder's tile (type 4).</summary>
        public void LoadWonder(string[] f)
        {
            PBRss rss = new PBRss { point = new PBPoint { x = int.Parse(f[2]), y = int.Parse(f[3]) }, type = 4, level = 1, state = int.Parse(f[4]) };
            if (f.Length > 5)
            {
                rss.roleId = long.Parse(f[5]);
            }
            resources.Add(new KeyValuePair<int, PBRss>(int.Parse(f[1]), rss));
        }

        /// <summary>What stands on the tile (x, y) of the server now: a role's city, a resource tile, an alliance's tower (type 13, WorldResType.RESTYPE_ALLBUILDING), a pirate base (type 11, MapType.Pirate), or null.</summary>
        public PBRss At(World world, int serverId, int x, int y)
        {
            foreach (Role role in world.roles)
            {
                RoleCity city;
                if (role.server_id == serverId && world.cities.TryGetValue(role.role_id, out city) && city.point.x == x && city.point.y == y && (x != 0 || y != 0))
                {
                    PBRss rss = new PBRss { point = new PBPoint { x = x, y = y }, type = 6, roleId = role.role_id, userId = role.role_id, level = Level(city) };
                    Owner(world, rss, role);
                    rss.avatar = city.avatar;
                    rss.power = Data(city, 32);
                    rss.kills = Data(city, 9);
                    rss.buffs.AddRange(city.buffs);
                    return rss;
                }
            }
            foreach (KeyValuePair<int, PBRss> kv in resources)
            {
                PBRss tile = kv.Value;
                if (kv.Key == serverId && tile.point.x == x && tile.point.y == y)
                {
                    PBRss rss = new PBRss { point = new PBPoint { x = x, y = y }, type = tile.type, level = tile.level, leftCount = tile.leftCount, state = tile.state, roleId = tile.roleId, userId = tile.roleId };
                    Role owner = world.roles.Find(r => r.role_id == tile.roleId);
                    if (owner != null)
                    {
                        Owner(world, rss, owner);
                    }
                    return rss;
                }
            }
            PBAlliance towered = world.alliances.Find(a => a.country_id == serverId && a.towerPoint != null && a.towerPoint.x == x && a.towerPoint.y == y);
            if (towered != null)
            {
                return new PBRss { point = new PBPoint { x = x, y = y }, type = 13, allianceId = towered.id, allianceTag = towered.tag, allianceName = towered.name };
            }
            foreach (int[] b in world.pirates.bases)
            {
                if (b[0] == serverId && b[1] == x && b[2] == y)
                {
                    return new PBRss { point = new PBPoint { x = x, y = y }, type = 11, level = Pirates.Level(b[3]) };
                }
            }
            return null;
        }

        /// <summary>The tiles within range of the asked one that are not empty.</summary>
        public static void GetRsses(Connection c, C2SGetRsses msg)
        {
            if (c.role == null)
            {
                return;
            }
            S2CRsses answer = new S2CRsses { x = msg.x, y = msg.y, range = msg.range };
            int range = Math.Min(Math.Max(msg.range, 0), 10);
            for (int y = msg.y - range; y <= msg.y + range; y++)
            {
                for (int x = msg.x - range; x <= msg.x + range; x++)
                {
                    PBRss rss = c.World.map.At(c.World, c.role.server_id, x, y);
                    if (rss != null)
                    {
                        answer.rsses.Add(rss);
                    }
                }
            }
            c.Send(answer);
        }

        /// <summary>What stands on one tile now; an empty tile answers type 0.</summary>
        public static void RssInfo(Connection c, C2SRssInfo msg)
        {
            if (c.role == null || msg.point == null)
            {
                return;
            }
            PBRss rss = c.World.map.At(c.World, c.role.server_id, msg.point.x, msg.point.y) ?? new PBRss { point = new PBPoint { x = msg.point.x, y = msg.point.y } };
            if (rss.type == 4)
            {
                // the wonder's window fills from the tile's change
                c.Send(new S2CLandResChange { rss = rss });
                return;
            }
            c.Send(new S2CRssInfo { rss = rss });
        }

        /// <summary>
        /// A tile shared: a system line (Chatroom template 32: what stands there, then its x and y as the
        /// player reads them) to the members of the role's alliance who are in the game; a role in no
        /// alliance shares on the kingdom channel, whose lines stay. What stands there is the name, or for
        /// share types 2 to 4 "type|name|level" that the chat turns into a tile's name.
        /// </summary>
        public static void ShareLand(Connection c, C2SShareLand msg)
        {
            if (c.role == null)
            {
                return;
            }
            World world = c.World;
            PBAlliance alliance = world.allianceState.AllianceOf(world, c.role.role_id);
            PBChatMessage line = Chat.Line(world, alliance == null ? 1 : 2, c.role.role_id, string.Empty, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            line.display_type = 1;
            line.display_content.Add(32);
            line.display_param.Add(msg.type >= 2 ? msg.type + "|" + msg.name + "|" + msg.level : msg.name);
            line.display_param.Add(msg.x.ToString());
            line.display_param.Add(msg.y.ToString());
            List<long> to = new List<long>();
            Chat.Channel(world, c.role, line, to);
            Chat.Deliver(c, line, to);
        }

        /// <summary>
        /// Leaving the map for the city: the stand-in pushes no map changes to a viewer, so there is
        /// nothing to stop and nothing to answer.
        /// </summary>
        public static void QuitWorld(Connection c, C2SQuitWorld msg)
        {
        }

        static void Owner(World world, PBRss rss, Role role)
        {
            rss.roleName = role.name;
            PBAlliance alliance = world.allianceState.AllianceOf(world, role.role_id);
            if (alliance != null)
            {
                rss.allianceId = alliance.id;
                rss.allianceName = alliance.name;
                rss.allianceTag = alliance.tag;
            }
        }

        static int Level(RoleCity city)
        {
            S2CBuildingInfo b = city.buildings.Find(x => x.type == 1);
            return b == null ? 1 : b.level;
        }

        static long Data(RoleCity city, int type)
        {
            PBRoleData d = city.datas.Find(x => x.type == type);
            return d == null ? 0 : d.data;
        }
    }
}
