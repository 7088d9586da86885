// Stand-in for the game's login and game server: the rallies that alliance members lead on the world map (the hall of war).
using System;
using System.Collections.Generic;
using net_pb;

namespace GameServer
{
    public class Rallies
    {
        /// <summary>A rally: its id, the role that leads it, its target tile, when it was called and how long it gathers (unix seconds, seconds), and the ships of each march in it by march id.</summary>
        public class Rally
        {
            public int id;
            public long leader;
            public int x;
            public int y;
            public long start;
            public long total;
            public List<PBMarchTroops> troops = new List<PBMarchTroops>();
        }

        public List<Rally> rallies = new List<Rally>();

        /// <summary>rally &lt;id&gt; &lt;leading role&gt; &lt;x&gt; &lt;y&gt; &lt;seconds gathering&gt; &lt;seconds the gathering takes&gt; &lt;troop id&gt; &lt;count&gt;</summary>
        public void Load(string[] f, long now)
        {
            Rally rally = new Rally { id = int.Parse(f[1]), leader = long.Parse(f[2]), x = int.Parse(f[3]), y = int.Parse(f[4]), start = now - long.Parse(f[5]), total = long.Parse(f[6]) };
            PBMarchTroops own = new PBMarchTroops { marchId = rally.id };
            own.troops.Add(new PBIntKeyValue { key = int.Parse(f[7]), value = int.Parse(f[8]) });
            rally.troops.Add(own);
            rallies.Add(rally);
        }

        /// <summary>
        /// The hall of war: every rally still gathering whose leader is in the asking role's alliance,
        /// with the ships of the marches in it. Outside an alliance the list is empty.
        /// </summary>
        public static void AllianceMarches(Connection c, C2SHallOfWarAllianceMarches msg)
        {
            if (c.role == null)
            {
                return;
            }
            World world = c.World;
            S2CAllianceMarches answer = new S2CAllianceMarches();
            PBAlliance own = world.allianceState.AllianceOf(world, c.role.role_id);
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            foreach (Rally rally in world.rallies.rallies)
            {
                PBAlliance alliance = world.allianceState.AllianceOf(world, rally.leader);
                if (own == null || alliance == null || alliance.id != own.id || now - rally.start >= rally.total)
                {
                    continue;
                }
                Role leader = world.roles.Find(r => r.role_id == rally.leader);
                PBPoint from = leader == null ? new PBPoint() : world.CityOf(leader).point;
                answer.rally_marches.Add(new PBMarchInfo
                {
                    marchId = rally.id,
                    rallyId = rally.id,
                    roleId = rally.leader,
                    heroName = leader == null ? string.Empty : leader.name,
                    originAllianceTag = alliance.tag,
                    origin = new PBPoint { x = from.x, y = from.y },
                    target = new PBPoint { x = rally.x, y = rally.y },
                    marchType = (int)PBMarchType.RALLY_ATTACK,
                    curTime = now - rally.start,
                    targetTime = rally.total,
                });
                answer.rally_troops.AddRange(rally.troops);
            }
            c.Send(answer);
        }
    }
}
