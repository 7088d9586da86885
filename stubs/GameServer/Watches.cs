// Stand-in for the game's login and game server: the marches heading for each role's city, which its radar sees, and the cities each role tracks.
using System;
using System.Collections.Generic;
using System.Threading;
using net_pb;

namespace GameServer
{
    public class Watches
    {
        /// <summary>A march heading for a city: its id, the role it heads for and the role that sent it, what it comes to do, when it set out and how long the way takes (unix seconds, seconds).</summary>
        public class Incoming
        {
            public long id;
            public long target;
            public long owner;
            public int intent;
            public long start;
            public long total;
        }

        public List<Incoming> incoming = new List<Incoming>();

        /// <summary>A tracking of a role's city by another role: its id, who tracks whom, from when (unix seconds) and for how long (seconds).</summary>
        public class Tracking
        {
            public long id;
            public long tracker;
            public PBWatchTrack track;
            public long start;
        }

        public List<Tracking> trackings = new List<Tracking>();
        long lastTrackingId = 0;

        /// <summary>The item that a tracking takes (its Arg1: the seconds it tracks).</summary>
        const int TrackingItem = 150;

        static readonly Dictionary<World, Timer> tickers = new Dictionary<World, Timer>();

        /// <summary>watch &lt;id&gt; &lt;target role&gt; &lt;sending role&gt; &lt;intent: 1 attack, 2 transport, 3 scout, 4 reinforce&gt; &lt;seconds on the way&gt; &lt;seconds the way takes&gt;</summary>
        public void Load(string[] f, long now)
        {
            incoming.Add(new Incoming { id = long.Parse(f[1]), target = long.Parse(f[2]), owner = long.Parse(f[3]), intent = int.Parse(f[4]), start = now - long.Parse(f[5]), total = long.Parse(f[6]) });
        }

        /// <summary>
        /// On entering the game, and every second after while the role is in the game, the radar gets
        /// every march still on its way to the role's city, and the role's trackings still running,
        /// with the time they have run; a march that has arrived or a tracking that has run out is
        /// taken off (S2CWatchInfoRemove).
        /// </summary>
        public static void Enter(Connection c, Role role)
        {
            lock (tickers)
            {
                if (!tickers.ContainsKey(c.World))
                {
                    tickers[c.World] = new Timer(Tick, c.World, 1000, 1000);
                }
            }
            Send(c, role);
        }

        static void Tick(object state)
        {
            World world = (World)state;
            lock (world)
            {
                foreach (Role role in world.roles)
                {
                    Connection c = Building.OnlineConnection(world, role.role_id);
                    if (c != null)
                    {
                        Send(c, role);
                    }
                }
            }
        }

        static void Send(Connection c, Role role)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            foreach (Incoming march in c.World.watches.incoming.FindAll(m => m.target == role.role_id))
            {
                if (now - march.start < march.total)
                {
                    c.Send(Info(c.World, march, now));
                }
                else
                {
                    c.World.watches.incoming.Remove(march);
                    c.Send(new S2CWatchInfoRemove { id = march.id, type = 1 });
                }
            }
            foreach (Tracking tracking in c.World.watches.trackings.FindAll(t => t.tracker == role.role_id))
            {
                if (now - tracking.start < tracking.track.totalTime)
                {
                    c.Send(Track(tracking, now));
                }
                else
                {
                    c.World.watches.trackings.Remove(tracking);
                    c.Send(new S2CWatchInfoRemove { id = tracking.id, type = 2 });
                }
            }
        }

        /// <summary>
        /// Tracks a role's city (the request names it as S2CTrackLocal found it): the tracking item is
        /// taken from the bag, or bought for its gold when there is none (refused when the gold is short),
        /// and gives its seconds (Arg1), added to a tracking of the same role still running. The radar
        /// gets the tracking (S2CWatchInfo type 2).
        /// </summary>
        public static void AddTracking(Connection c, C2SAddTracking msg)
        {
            if (c.role == null)
            {
                return;
            }
            World world = c.World;
            RoleCity city = world.CityOf(c.role);
            int refused = city.items.Exists(i => i.item_id == TrackingItem) ? 0 : Items.Pay(city, TrackingItem);
            if (refused != 0)
            {
                c.Send(new S2CError { text_id = refused });
                return;
            }
            PBItem owned = city.items.Find(i => i.item_id == TrackingItem);
            owned.num--;
            if (owned.num == 0)
            {
                city.items.Remove(owned);
            }
            Items.SendItem(c, city, TrackingItem);
            c.Send(City.RoleInfo(world, c.role));
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Tracking tracking = world.watches.trackings.Find(t => t.tracker == c.role.role_id && t.track.trackRoleId == msg.track_role_id && now - t.start < t.track.totalTime);
            if (tracking == null)
            {
                PBWatchTrack track = new PBWatchTrack { trackRoleId = msg.track_role_id, name = msg.name, point = msg.point, countryId = msg.country_id, allianceName = msg.alliance_name ?? string.Empty, allianceTag = msg.alliance_tag ?? string.Empty };
                tracking = new Tracking { id = ++world.watches.lastTrackingId, tracker = c.role.role_id, track = track, start = now };
                world.watches.trackings.Add(tracking);
            }
            tracking.track.totalTime += ItemTable.Find(TrackingItem).arg1;
            c.Send(Track(tracking, now));
        }

        static S2CWatchInfo Track(Tracking tracking, long now)
        {
            tracking.track.time = now - tracking.start;
            return new S2CWatchInfo { id = tracking.id, type = 2, track = tracking.track };
        }

        /// <summary>
        /// Whom to track: type 1 the role whose city is on the tile (x, y), type 2 the role by its id. The
        /// answer names the role found (target 1) with its city, kingdom and alliance; target 0 when there
        /// is none.
        /// </summary>
        public static void TrackPosRoleId(Connection c, C2SAddTrackingPosRoleId msg)
        {
            if (c.role == null)
            {
                return;
            }
            World world = c.World;
            PBRss tile = msg.type == 1 ? world.map.At(world, c.role.server_id, msg.x, msg.y) : null;
            long roleId = msg.type == 1 ? (tile != null && tile.type == 6 ? tile.roleId : 0) : msg.role_id;
            Role role = world.roles.Find(r => r.role_id == roleId);
            if (role == null)
            {
                c.Send(new S2CTrackLocal());
                return;
            }
            PBAlliance alliance = world.allianceState.AllianceOf(world, role.role_id);
            PBPoint point = world.CityOf(role).point;
            c.Send(new S2CTrackLocal
            {
                target = 1,
                track_role_id = role.role_id,
                name = role.name,
                point = new PBPoint { x = point.x, y = point.y },
                countryId = role.server_id,
                allianceName = alliance == null ? string.Empty : alliance.name,
                allianceTag = alliance == null ? string.Empty : alliance.tag,
            });
        }

        static S2CWatchInfo Info(World world, Incoming march, long now)
        {
            Role owner = world.roles.Find(r => r.role_id == march.owner);
            Role target = world.roles.Find(r => r.role_id == march.target);
            PBAlliance alliance = owner == null ? null : world.allianceState.AllianceOf(world, owner.role_id);
            PBPoint from = owner == null ? new PBPoint() : world.CityOf(owner).point;
            PBPoint to = target == null ? new PBPoint() : world.CityOf(target).point;
            return new S2CWatchInfo
            {
                id = march.id,
                type = 1,
                hint = new PBWatchHint
                {
                    march = new PBWatchMarch { owner = owner == null ? string.Empty : owner.name, point = new PBPoint { x = from.x, y = from.y }, currTime = now - march.start, targetTime = march.total },
                    target = new PBWatchTarget { intent = march.intent, point = new PBPoint { x = to.x, y = to.y } },
                    troop = new PBWatchTroop { alliance_name = alliance == null ? string.Empty : alliance.name },
                    troopInfo = TroopInfo(world, march.owner),
                },
            };
        }

        /// <summary>The fleet that the radar sees: the sender's first formation that holds ships, with its carrier.</summary>
        static PBWatchTroopInfo TroopInfo(World world, long owner)
        {
            PBWatchTroopInfo info = new PBWatchTroopInfo();
            RoleCity city;
            S2CWarShipFormation fleet = world.cities.TryGetValue(owner, out city) ? city.formations.Find(f => f.ship.Count > 0) : null;
            if (fleet == null)
            {
                return info;
            }
            S2CAirCraftCarrier cv = world.FleetOf(owner).carriers.Find(a => a.produceId == fleet.airCraft);
            if (cv != null)
            {
                info.airCraft = new S2CAirCraftCarrierMini { infoId = cv.infoId, level = cv.level, currentHp = cv.currentHp };
            }
            info.typeTroop.AddRange(fleet.ship);
            return info;
        }
    }
}
