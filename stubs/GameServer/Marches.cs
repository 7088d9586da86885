// Stand-in for the game's login and game server: the player's marches on the world map (a formation sent to a tile goes out, arrives after its time, fights what holds the tile or gathers a free resource tile, and comes home; an item speeds it up or calls it home).
using System;
using System.Collections.Generic;
using System.Threading;
using net_pb;

namespace GameServer
{
    public static class Marches
    {
        /// <summary>The Text id of a march of a formation that is not free to go.</summary>
        public const int FormationBusy = -120015;
        /// <summary>The Text id of a recall of a march that is on its way home already.</summary>
        const int HomeBound = -127021;
        /// <summary>Map tiles a march goes in a second: a 120-knot carrier at the client's knots-to-tiles
        /// factor (GameConfig 17, 0.004).</summary>
        const float Speed = 0.48f;
        const int AtSea = 4;        // a formation's state (the dock's FormationState_ texts; states 0-3 may sail)
        const int InRally = 5;
        const int Running = 1;      // Constants.MARCH_STATE
        const int Fighting = 3;
        const int Return = 4;
        const int Collecting = 5;   // Constants.MARCH_STATE.CAMPING: the march stays on the tile (LoadRes, WorldResInfo read 5)
        const int TileCollected = 7; // MarchState.MARCH_STATE_COLLECT1: a tile a role's march is gathering
        const int Attack = 1;       // PBMarchType.MARCH_TYPE_ATTACK
        const int Collection = 2;   // PBMarchType.MARCH_TYPE_COLLECTION
        const int RecallItem = 11;  // the Item that a recall takes (ItemType.ItemType_RETREATMARCH)
        const int SpeedUpItem = 202; // the Item table's type of a march speed-up (ItemBox 10)

        class Going
        {
            public Connection c;
            public World world;
            public long roleId;
            public S2CWarShipFormation formation;
            public PBMarchInfo march;
            public long start;       // unix ms the march set out (or turned home)
            public int before;       // the formation's state before it sailed
            public float travel;     // seconds from the city to the tile
            public PBRss tile;       // the resource tile the march gathered, null when none
        }

        static readonly List<Going> marches = new List<Going>();
        static readonly Dictionary<World, Timer> tickers = new Dictionary<World, Timer>();
        static readonly Dictionary<long, S2CFightResult> fights = new Dictionary<long, S2CFightResult>();
        static int lastId = 0;

        /// <summary>
        /// Sends a free formation from the role's city to the tile: the formation goes out and the
        /// march starts; a formation that is out already, or unknown, is refused.
        /// </summary>
        public static void March(Connection c, C2SMarch msg)
        {
            if (c.role == null)
            {
                return;
            }
            RoleCity city = c.World.CityOf(c.role);
            S2CWarShipFormation formation = city.formations.Find(f => f.formationId == msg.formation_id);
            if (formation == null || formation.state == AtSea || formation.state == InRally)
            {
                c.Send(new S2CError { text_id = FormationBusy });
                return;
            }
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            double distance = Math.Sqrt(Math.Pow(msg.x - city.point.x, 2) + Math.Pow(msg.y - city.point.y, 2));
            PBMarchInfo march = new PBMarchInfo
            {
                marchId = Interlocked.Increment(ref lastId),
                state = Running,
                marchType = msg.type == 9 ? Collection : Attack, // WorldMarchEnum.OccupyRes gathers
                target = new PBPoint { x = msg.x, y = msg.y },
                origin = new PBPoint { x = city.point.x, y = city.point.y },
                roleId = c.role.role_id,
                heroName = c.role.name,
                formationId = formation.formationId,
                curTime = 0,
                targetTime = (float)Math.Max(1, Math.Ceiling(distance / Speed)),
                speed = Speed,
            };
            int before = formation.state;
            formation.state = AtSea;
            c.Send(formation);
            c.Send(new S2CPlayerMarchChange { march = march });
            lock (marches)
            {
                marches.Add(new Going { c = c, world = c.World, roleId = c.role.role_id, formation = formation, march = march, start = now, before = before, travel = march.targetTime });
                if (!tickers.ContainsKey(c.World))
                {
                    tickers[c.World] = new Timer(Tick, c.World, 1000, 1000);
                }
            }
        }

        /// <summary>Answers a request to see a fight with that fight's result; an unknown fight gets nothing.</summary>
        public static void ShowFight(Connection c, C2SShowFight msg)
        {
            S2CFightResult fight;
            lock (marches)
            {
                if (!fights.TryGetValue(msg.fight_id, out fight))
                {
                    return;
                }
            }
            c.Send(fight);
        }

        /// <summary>Each second: the marches under way tell the time gone; one that arrives fights or gathers, one that has gathered turns home, one that is home ends.</summary>
        static void Tick(object state)
        {
            World world = (World)state;
            lock (world)
            {
                long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                List<Going> list;
                lock (marches)
                {
                    list = marches.FindAll(m => m.world == world);
                }
                foreach (Going g in list)
                {
                    g.march.curTime = Math.Min(g.march.targetTime, (now - g.start) / 1000f);
                    if (g.march.curTime < g.march.targetTime)
                    {
                        g.c.Send(new S2CPlayerMarchChange { march = g.march });
                    }
                    else if (g.march.state == Running)
                    {
                        Arrive(g, now);
                    }
                    else if (g.march.state == Collecting)
                    {
                        Collected(g, now);
                    }
                    else
                    {
                        Home(g);
                    }
                }
            }
        }

        /// <summary>
        /// The march reaches its tile: against a city, a held tile or a pirate base (its fleet from
        /// PirateData) the two sides' ships fight (more
        /// ships win; the winner keeps the difference), the result is kept for the player to see (a tip
        /// tells of it, a battle report to each side keeps it), and the march turns home over the same time.
        /// </summary>
        static void Arrive(Going g, long now)
        {
            World world = g.world;
            Role role = world.roles.Find(r => r.role_id == g.roleId);
            PBRss rss = role == null ? null : world.map.At(world, role.server_id, g.march.target.x, g.march.target.y);
            int pirate = rss == null || rss.type != 11 ? 0 : world.pirates.IdAt(role.server_id, rss.point.x, rss.point.y);
            if (rss != null && (pirate != 0 || rss.roleId != 0 && rss.roleId != g.roleId))
            {
                RoleCity held;
                List<S2CWarShipFormation> defending = pirate != 0 ? new List<S2CWarShipFormation> { Pirates.Fleet(pirate) }
                    : world.cities.TryGetValue(rss.roleId, out held) ? held.formations : new List<S2CWarShipFormation>();
                S2CFightResult fight = Fights.Fight(world, g.roleId, new List<S2CWarShipFormation> { g.formation }, rss.roleId, defending);
                if (pirate != 0)
                {
                    Pirates.Lead(fight.defender, pirate);
                }
                bool win = fight.result.result;
                long fightId = g.march.marchId;
                lock (marches)
                {
                    fights[fightId] = fight;
                }
                Fights.Report(g.c, fightId, fight, new List<S2CWarShipFormation> { g.formation }, defending, g.march.target, pirate);
                g.march.state = Fighting;
                g.c.Send(new S2CPlayerMarchChange { march = g.march });
                S2CAirCraftCarrier cv = world.FleetOf(g.roleId).carriers.Find(a => a.formationId == g.formation.formationId);
                if (cv != null)
                {
                    g.c.Send(cv);
                }
                g.c.Send(new S2CShowFight { fight = new PBArg3 { arg1 = (int)fightId, arg2 = g.formation.formationId, arg3 = win ? 1 : 0 } });
            }
            else if (g.march.marchType == Collection && rss != null && rss.type >= 7 && rss.type <= 10 && rss.roleId == 0)
            {
                Collect(g, world.map.resources.Find(kv => kv.Key == role.server_id && kv.Value.point.x == rss.point.x && kv.Value.point.y == rss.point.y).Value, now);
                return;
            }
            TurnHome(g, now);
        }

        /// <summary>
        /// The march stays on the free resource tile and gathers as much as the tile has left, up to
        /// the formation's cargo (as the dock shows it: the carrier's Cargo at its level and each
        /// ship's Load), at the carrier's Gather rate. Gather is an hour's worth (text 4904, "/h");
        /// the stand-in gathers that much each second so a gathering lasts seconds.
        /// </summary>
        static void Collect(Going g, PBRss tile, long now)
        {
            S2CAirCraftCarrier cv = g.world.FleetOf(g.roleId).carriers.Find(a => a.formationId == g.formation.formationId);
            Dictionary<string, string> row = cv == null ? null : Tables.Row("CVData", cv.infoId);
            int level = cv == null ? 1 : cv.level;
            long cargo = Tables.Int(row, "Cargo") + Tables.Int(row, "Cargo_Up") * (level - 1);
            foreach (S2CGridWarShip ship in g.formation.ship)
            {
                cargo += ship.num * Tables.Int(Tables.Row("Ship", ship.warShipId), "Load");
            }
            int gather = Tables.Int(row, "Gather") + Tables.Int(row, "Gather_Up") * (level - 1);
            long amount = Math.Min(tile.leftCount, cargo);
            tile.roleId = g.roleId;
            tile.state = TileCollected;
            g.tile = tile;
            g.march.state = Collecting;
            g.march.getCount = (int)amount;
            g.march.curTime = 0;
            g.march.targetTime = (float)Math.Max(1, Math.Ceiling(amount / (double)Math.Max(1, gather)));
            g.start = now;
            g.c.Send(new S2CPlayerMarchChange { march = g.march });
        }

        /// <summary>Calls a gathering march home from its tile's window (CallHome).</summary>
        public static void GoHome(Connection c, C2SMarchGoHome msg)
        {
            Going g = Of(c, msg.march_id);
            if (g == null || g.march.state != Collecting)
            {
                return;
            }
            CallHome(g, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
        }

        /// <summary>The role's march of the id under way, or null.</summary>
        static Going Of(Connection c, int marchId)
        {
            lock (marches)
            {
                return marches.Find(m => m.march.marchId == marchId && m.roleId == c.role.role_id);
            }
        }

        /// <summary>
        /// Calls a gathering march home before it is done: it keeps what it has gathered so far (its
        /// load times the share of the gathering time gone), and the tile keeps the rest.
        /// </summary>
        static void CallHome(Going g, long now)
        {
            g.march.getCount = (int)(g.march.getCount * Math.Min(1f, (now - g.start) / 1000f / g.march.targetTime));
            Collected(g, now);
        }

        /// <summary>
        /// Calls a march home with a recall item (bought with gold when none is held): a gathering
        /// march as GoHome does; one on its way out turns back where it is (the tile x, y) and is home
        /// after as long as it has been out; one on its way home already is refused.
        /// </summary>
        public static void Recall(Connection c, C2SRecall msg)
        {
            Going g = Of(c, msg.march_id);
            if (g == null)
            {
                return;
            }
            if (g.march.state != Running && g.march.state != Collecting)
            {
                c.Send(new S2CError { text_id = HomeBound });
                return;
            }
            int refused = Items.UseOne(c, c.World.CityOf(c.role), RecallItem);
            if (refused != 0)
            {
                c.Send(new S2CError { text_id = refused });
                return;
            }
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            if (g.march.state == Collecting)
            {
                CallHome(g, now);
                return;
            }
            g.travel = Math.Max(1, (now - g.start) / 1000f);
            g.march.target = new PBPoint { x = msg.x, y = msg.y };
            TurnHome(g, now);
        }

        /// <summary>
        /// Speeds a march up with an item (bought with gold when none is held): the time it still needs
        /// on this way is cut by the item's share (Arg1, in percent), and it goes on from where it is.
        /// </summary>
        public static void SpeedUp(Connection c, C2SMarchSpeedUp msg)
        {
            Going g = Of(c, msg.march_id);
            ItemTable item = ItemTable.Find(msg.item_id);
            if (g == null || item == null || item.type != SpeedUpItem)
            {
                return;
            }
            int refused = Items.UseOne(c, c.World.CityOf(c.role), msg.item_id);
            if (refused != 0)
            {
                c.Send(new S2CError { text_id = refused });
                return;
            }
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            float share = (100 - item.arg1) / 100f;
            g.march.curTime = Math.Min(g.march.targetTime, (now - g.start) / 1000f) * share;
            g.march.targetTime *= share;
            g.start = now - (long)(g.march.curTime * 1000);
            g.c.Send(new S2CPlayerMarchChange { march = g.march });
        }

        /// <summary>The flag that the player picks for its march on the map (a MarchIcon id or the alliance's emblem); the march goes back with it.</summary>
        public static void SetIcon(Connection c, C2SSetMarchIcon msg)
        {
            int id;
            Going g = int.TryParse(msg.march_id, out id) ? Of(c, id) : null;
            if (g == null)
            {
                return;
            }
            g.march.icon = msg.icon;
            c.Send(new S2CPlayerMarchChange { march = g.march });
        }

        /// <summary>The gathering is done: the tile has that much less (an emptied tile is gone) and is free again, which the player's map is told, and the march turns home with its load.</summary>
        static void Collected(Going g, long now)
        {
            g.tile.leftCount -= g.march.getCount;
            g.tile.roleId = 0;
            g.tile.state = 0;
            if (g.tile.leftCount <= 0)
            {
                g.world.map.resources.RemoveAll(kv => kv.Value == g.tile);
            }
            g.c.Send(new S2CLandResChange { rss = g.tile.leftCount <= 0 ? new PBRss { point = g.tile.point } : g.tile });
            TurnHome(g, now);
        }

        /// <summary>The march turns home: it is there after its way's time.</summary>
        static void TurnHome(Going g, long now)
        {
            g.march.state = Return;
            g.march.curTime = 0;
            g.march.targetTime = g.travel;
            g.start = now;
            g.c.Send(new S2CPlayerMarchChange { march = g.march });
        }

        /// <summary>The march is home: it ends, the formation is free again, and what it gathered goes to the role's resources.</summary>
        static void Home(Going g)
        {
            lock (marches)
            {
                marches.Remove(g);
            }
            if (g.tile != null)
            {
                RoleCity city = g.world.cities[g.roleId];
                switch (g.tile.type)
                {
                    case 7:
                        city.electric += g.march.getCount;
                        break;
                    case 8:
                        city.oil += g.march.getCount;
                        break;
                    case 9:
                        city.uranium += g.march.getCount;
                        break;
                    default:
                        city.gold += g.march.getCount; // rare earth (WorldResInfo shows it as gold)
                        break;
                }
                g.c.Send(City.RoleInfo(g.world, g.world.roles.Find(r => r.role_id == g.roleId)));
            }
            g.formation.state = g.before;
            g.c.Send(new S2CPlayerMarchChange { march = g.march, over = true });
            g.c.Send(g.formation);
        }
    }
}
