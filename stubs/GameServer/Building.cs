// Stand-in for the game's login and game server: the city's buildings: build, upgrade, demolish, and the end of a building queue.
using System;
using System.Collections.Generic;
using System.Threading;
using net_pb;

namespace GameServer
{
    /// <summary>
    /// A build or an upgrade reads the building's upgrade table (Building.Upgrade, the row of the
    /// level it reaches): the buildings and item it needs, NeedNum_1/2/3 electric, oil and uranium,
    /// OriginalTime seconds and Power. For time (opt_type 0) everything must be there and the
    /// builder free: the costs are taken and a building queue starts; it ends at its time (or when
    /// a speed-up moves its end to now), and then the lot takes its new level. At once for gold
    /// (opt_type 1) only the needed buildings must stand: what is owned is taken, the rest and the
    /// time (beyond the VIP free time) are paid in gold (the ItemInstantCost rates, an item at its
    /// Cost). A request that is refused is answered with the lot as it stands (an upgrade for time
    /// while no builder is free first with the notice that every builder is busy). A building that
    /// reaches a level puts the items of its LevelupReward row into the bag.
    /// </summary>
    public static class Building
    {
        public const int QueueType = 1;     // the building queue (QueueTimeType.QUEUE_BUILDING)
        const int Normal = 1;               // S2CBuildingInfo.state
        const int BeingBuilt = 2;
        const int BeingUpgraded = 3;
        const int BeingPulledDown = 4;
        const int DemolishItem = 33;        // pulls a building down at once
        const int BuilderBusy = -10110;     // the refusal text while no builder is free
        const int Base = 1;                 // the base's building type
        const int PowerData = 32;           // the role's total power (roledata)
        const int BuildSpeed = 1;           // the build speed boost (RoleBoosts)

        static readonly Dictionary<World, Timer> tickers = new Dictionary<World, Timer>();
        static readonly Dictionary<World, Dictionary<long, Connection>> online = new Dictionary<World, Dictionary<long, Connection>>();

        /// <summary>
        /// The role entered the game on the connection: its building queues end on time from now on,
        /// and it hears until when its second builder holds and of the wounded ships in its hospital.
        /// </summary>
        public static void Enter(Connection c, Role role)
        {
            Online(c);
            RoleCity city = c.World.CityOf(role);
            c.Send(new S2CQueueItemTime { item_time = city.queue_item_time });
            if (city.wounded.Count > 0)
            {
                S2CTroop wounded = new S2CTroop();
                wounded.troops.AddRange(city.wounded);
                c.Send(wounded);
            }
        }

        public static void Build(Connection c, C2SBuild msg)
        {
            Online(c);
            RoleCity city = c.World.CityOf(c.role);
            S2CBuildingInfo lot = city.buildings.Find(b => b.id == msg.land_id);
            Dictionary<string, string> building = Tables.Row("Building", msg.build_id);
            if (lot == null || !lot.is_empty || lot.unlock == 0 || building == null
                || city.buildings.FindAll(b => b.type == msg.build_id).Count >= Tables.Int(building, "BuildingNum"))
            {
                Answer(c, lot);
                return;
            }
            Start(c, city, lot, msg.build_id, building, msg.opt_type);
        }

        public static void Upgrade(Connection c, C2SUpgrade msg)
        {
            Online(c);
            RoleCity city = c.World.CityOf(c.role);
            S2CBuildingInfo lot = city.buildings.Find(b => b.id == msg.land_id);
            if (msg.opt_type == 0 && FreeBuilder(city) == null)
            {
                c.Send(new S2CError { text_id = BuilderBusy });
            }
            if (lot == null || lot.is_empty || lot.state != Normal
                || lot.level >= Tables.Int(Tables.Row("GameConfig", 11), "Arg1"))
            {
                Answer(c, lot);
                return;
            }
            Start(c, city, lot, lot.type, Tables.Row("Building", lot.type), msg.opt_type);
        }

        /// <summary>
        /// opt_type 0 pulls the building down at once with the item (33), bought for its price when
        /// the bag holds none (refused when the gold is short); opt_type 1 for the time of its level,
        /// in the building queue (refused while no builder is free), whose level is the building's. The
        /// lot is free afterwards.
        /// </summary>
        public static void Destroy(Connection c, C2SDestroy msg)
        {
            Online(c);
            RoleCity city = c.World.CityOf(c.role);
            S2CBuildingInfo lot = city.buildings.Find(b => b.id == msg.land_id);
            if (lot == null || lot.is_empty || lot.state != Normal)
            {
                Answer(c, lot);
                return;
            }
            if (msg.opt_type == 0)
            {
                PBItem item = city.items.Find(i => i.item_id == DemolishItem);
                if (item == null || item.num <= 0)
                {
                    int refused = Items.Pay(city, DemolishItem);
                    if (refused != 0)
                    {
                        c.Send(new S2CError { text_id = refused });
                        Answer(c, lot);
                        return;
                    }
                    c.Send(City.RoleInfo(c.World, c.role));
                    item = city.items.Find(i => i.item_id == DemolishItem);
                }
                item.num--;
                S2CItemUpdate items = new S2CItemUpdate();
                items.items.Add(item);
                c.Send(items);
                S2CRoleData power = AddPower(city, -Power(lot.type, lot.level));
                Free(lot);
                c.Send(lot);
                c.Send(power);
                return;
            }
            if (FreeBuilder(city) == null)
            {
                c.Send(new S2CError { text_id = BuilderBusy });
                Answer(c, lot);
                return;
            }
            int seconds = Boosted(c, city, Tables.Int(UpgradeRow(lot.type, lot.level), "OriginalTime"));
            lot.state = BeingPulledDown;
            c.Send(StartQueue(city, lot, lot.level, seconds));
            c.Send(lot);
        }

        /// <summary>
        /// Collects what the building made since its output was last collected (summary_time): the
        /// production boosts of its upgrade row at its level (38 oil, 40 electric, 32 uranium, an
        /// hour) for the time passed. The role gets its amounts and the lot with the new time.
        /// </summary>
        public static void Deliver(Connection c, C2SDeliverResource msg)
        {
            RoleCity city = c.World.CityOf(c.role);
            S2CBuildingInfo lot = city.buildings.Find(b => b.id == msg.land_id);
            if (lot == null || lot.is_empty)
            {
                Answer(c, lot);
                return;
            }
            Dictionary<int, int> perHour = new Dictionary<int, int>();
            RoleBoosts.Add(perHour, UpgradeRow(lot.type, lot.level), "Boosts_", "BoostsNum_");
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            long seconds = now - lot.summary_time;
            int made;
            city.oil += perHour.TryGetValue(38, out made) ? made * seconds / 3600 : 0;
            city.electric += perHour.TryGetValue(40, out made) ? made * seconds / 3600 : 0;
            city.uranium += perHour.TryGetValue(32, out made) ? made * seconds / 3600 : 0;
            lot.summary_time = now;
            c.Send(City.RoleInfo(c.World, c.role));
            c.Send(lot);
        }

        /// <summary>
        /// Unlocks the lot once the base stands at the level that its CitySpace row needs
        /// (NeedBuildingLv); the lot is answered as it stands either way.
        /// </summary>
        public static void UnlockLand(Connection c, C2SUnlockLand msg)
        {
            RoleCity city = c.World.CityOf(c.role);
            S2CBuildingInfo lot = city.buildings.Find(b => b.id == msg.land_id);
            if (lot != null && HasBuilding(city, Base, Tables.Int(Tables.Row("CitySpace", lot.id), "NeedBuildingLv")))
            {
                lot.unlock = 1;
            }
            Answer(c, lot);
        }

        /// <summary>
        /// Ends the building queue: the lot takes the level it was built or upgraded to, or is free
        /// after being pulled down; the role hears of it (and of its boost totals) when it is in the game.
        /// </summary>
        public static void Finish(World world, long roleId, RoleCity city, PBQueueTimeInfo queue)
        {
            city.queues.Remove(queue);
            S2CBuildingInfo lot = city.buildings.Find(b => b.id.ToString() == queue.args.values[0]);
            S2CRoleData power = null;
            S2CItemUpdate reward = null;
            if (lot != null)
            {
                if (lot.state == BeingBuilt)
                {
                    power = AddPower(city, Power(lot.type, lot.level));
                }
                else if (lot.state == BeingUpgraded)
                {
                    int level = int.Parse(queue.args.values[2]);
                    power = AddPower(city, Power(lot.type, level) - Power(lot.type, lot.level));
                    lot.level = level;
                    reward = Reward(city, lot.type, level);
                }
                else if (lot.state == BeingPulledDown)
                {
                    power = AddPower(city, -Power(lot.type, lot.level));
                    Free(lot);
                }
                lot.state = Normal;
            }
            Connection c = OnlineConnection(world, roleId);
            if (c == null)
            {
                return;
            }
            c.Send(new S2CQueueTimeFinish { type = queue.type, index = queue.index });
            if (lot != null)
            {
                c.Send(lot);
                c.Send(RoleBoosts.Of(city, world.FleetOf(roleId)));
            }
            if (power != null)
            {
                c.Send(power);
            }
            if (reward != null)
            {
                c.Send(reward);
            }
        }

        static void Start(Connection c, RoleCity city, S2CBuildingInfo lot, int type, Dictionary<string, string> building, int optType)
        {
            Dictionary<string, string> next = Tables.Row(building["Upgrade"], lot.level + 1);
            if (next == null
                || !HasBuilding(city, Tables.Int(next, "NeedBuilding"), Tables.Int(next, "NeedBuildingLv"))
                || !HasBuilding(city, Tables.Int(next, "NeedBuilding_2"), Tables.Int(next, "NeedBuildingLv_2")))
            {
                Answer(c, lot);
                return;
            }
            long electric = Tables.Int(next, "NeedNum_1");
            long oil = Tables.Int(next, "NeedNum_2");
            long uranium = Tables.Int(next, "NeedNum_3");
            int itemId = Tables.Int(next, "NeedItem");
            int itemNum = itemId == -1 ? 0 : Tables.Int(next, "NeedItemNum");
            int seconds = Boosted(c, city, Tables.Int(next, "OriginalTime"));
            PBItem item = city.items.Find(i => i.item_id == itemId);
            int itemOwned = item == null ? 0 : item.num;
            if (optType == 0)
            {
                if (city.electric < electric || city.oil < oil || city.uranium < uranium || itemOwned < itemNum || FreeBuilder(city) == null)
                {
                    Answer(c, lot);
                    return;
                }
            }
            else
            {
                int gold = TimeGold(city, seconds)
                    + ResourceGold(1, uranium - city.uranium) + ResourceGold(2, oil - city.oil) + ResourceGold(3, electric - city.electric)
                    + Math.Max(0, itemNum - itemOwned) * Tables.Int(Tables.Row("Item", itemId), "Cost");
                if (gold > city.gold)
                {
                    Answer(c, lot);
                    return;
                }
                city.gold -= gold;
            }
            city.electric -= Math.Min(electric, city.electric);
            city.oil -= Math.Min(oil, city.oil);
            city.uranium -= Math.Min(uranium, city.uranium);
            c.Send(City.RoleInfo(c.World, c.role));
            if (itemNum > 0 && item != null)
            {
                item.num -= Math.Min(itemNum, item.num);
                S2CItemUpdate items = new S2CItemUpdate();
                items.items.Add(item);
                c.Send(items);
            }
            int level = lot.level + 1;
            lot.type = type;
            lot.is_empty = false;
            if (optType == 0)
            {
                // A new building stands at level 1 while it is built; an upgrade reaches its level at the end.
                if (lot.level == 0)
                {
                    lot.level = 1;
                    lot.state = BeingBuilt;
                }
                else
                {
                    lot.state = BeingUpgraded;
                }
                c.Send(StartQueue(city, lot, level, seconds));
                c.Send(lot);
                return;
            }
            S2CRoleData power = AddPower(city, Power(type, level) - Power(type, lot.level));
            lot.level = level;
            lot.state = Normal;
            c.Send(lot);
            c.Send(power);
            S2CItemUpdate reward = Reward(city, type, level);
            if (reward != null)
            {
                c.Send(reward);
            }
        }

        /// <summary>
        /// A building queue for the lot, args: lot, building type, level reached (the level pulled
        /// down for a demolition), gate (the builder that takes it: 1 the first, 2 the second). Sent
        /// before the lot, whose arrival sets every lot's upgrade arrow from the queues.
        /// </summary>
        static S2CQueueTimes StartQueue(RoleCity city, S2CBuildingInfo lot, int level, int seconds)
        {
            int index = 1;
            while (city.queues.Exists(q => q.type == QueueType && q.index == index))
            {
                index++;
            }
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            PBStrings args = new PBStrings();
            args.values.Add(lot.id.ToString());
            args.values.Add(lot.type.ToString());
            args.values.Add(level.ToString());
            args.values.Add(FreeBuilder(city));
            PBQueueTimeInfo queue = new PBQueueTimeInfo { type = QueueType, index = index, args = args, beginTime = (int)now, endTime = (int)(now + seconds), finalTime = now + seconds };
            city.queues.Add(queue);
            S2CQueueTimes queues = new S2CQueueTimes();
            queues.queues.Add(queue);
            return queues;
        }

        /// <summary>
        /// The seconds of a building queue of the table's time: shortened by the role's build speed
        /// total (ten-thousandths) as the client reckons it, 60 s at 3800 giving 43 s.
        /// </summary>
        static int Boosted(Connection c, RoleCity city, int seconds)
        {
            PBIntKeyValue boost = RoleBoosts.Of(city, c.World.FleetOf(c.role.role_id)).boosts.Find(b => b.key == BuildSpeed);
            return (int)(seconds * 1f / (1f + (boost == null ? 0 : boost.value) / 10000f));
        }

        /// <summary>
        /// The gate of a free builder: "1" while no building queue of the first runs, else "2" while
        /// the second, opened with an item, holds (queue_item_time) and none of its queues runs; null
        /// when both are busy.
        /// </summary>
        static string FreeBuilder(RoleCity city)
        {
            foreach (string gate in new string[] { "1", "2" })
            {
                if ((gate == "1" || city.queue_item_time > DateTimeOffset.UtcNow.ToUnixTimeSeconds())
                    && !city.queues.Exists(q => q.type == QueueType && q.args.values.Count > 3 && q.args.values[3] == gate))
                {
                    return gate;
                }
            }
            return null;
        }

        static bool HasBuilding(RoleCity city, int type, int level)
        {
            return type == -1 || city.buildings.Exists(b => b.type == type && b.level >= level);
        }

        static Dictionary<string, string> UpgradeRow(int type, int level)
        {
            Dictionary<string, string> building = Tables.Row("Building", type);
            return building == null ? null : Tables.Row(building["Upgrade"], level);
        }

        static int Power(int type, int level)
        {
            return level <= 0 ? 0 : Tables.Int(UpgradeRow(type, level), "Power");
        }

        static S2CRoleData AddPower(RoleCity city, int add)
        {
            PBRoleData power = city.datas.Find(d => d.type == PowerData);
            if (power == null)
            {
                power = new PBRoleData { type = PowerData };
                city.datas.Add(power);
            }
            power.data += add;
            S2CRoleData data = new S2CRoleData();
            data.datas.Add(power);
            return data;
        }

        /// <summary>
        /// The items of the LevelupReward row of the building type and level go into the bag; the
        /// new counts of those items, null when the level gives none.
        /// </summary>
        static S2CItemUpdate Reward(RoleCity city, int type, int level)
        {
            Dictionary<string, string> row = Tables.Load("LevelupReward").Find(r => Tables.Int(r, "BuildID") == type && Tables.Int(r, "Level") == level);
            if (row == null)
            {
                return null;
            }
            S2CItemUpdate reward = new S2CItemUpdate();
            for (int slot = 1; slot <= 10; slot++)
            {
                int itemId = Tables.Int(row, "ItemID_" + slot);
                if (itemId == -1)
                {
                    continue;
                }
                PBItem owned = city.items.Find(i => i.item_id == itemId);
                if (owned == null)
                {
                    owned = new PBItem { item_id = itemId };
                    city.items.Add(owned);
                }
                owned.num += Tables.Int(row, "Count_" + slot);
                reward.items.Add(owned);
            }
            return reward;
        }

        static void Free(S2CBuildingInfo lot)
        {
            lot.type = 0;
            lot.level = 0;
            lot.is_empty = true;
            lot.state = Normal;
        }

        /// <summary>
        /// The gold for the queue's time: 1, and the seconds beyond the VIP free time (VIPLimit
        /// FreeTime of the city's VIP level, while its VIP time runs) at the ItemInstantCost time rate.
        /// </summary>
        static int TimeGold(RoleCity city, int seconds)
        {
            int free = 0;
            if (city.vip_expire_time > DateTimeOffset.UtcNow.ToUnixTimeSeconds())
            {
                free = Tables.Int(Tables.Row("VIPLimit", city.vip_level), "FreeTime");
            }
            return seconds <= free ? 1 : ResourceGold(0, seconds - free) + 1;
        }

        /// <summary>
        /// The gold for an amount at the ItemInstantCost rate of the cost type (0 time, 1 uranium,
        /// 2 oil, 3 electric), rounded up; 0 for nothing.
        /// </summary>
        static int ResourceGold(int costType, long amount)
        {
            if (amount <= 0)
            {
                return 0;
            }
            foreach (Dictionary<string, string> row in Tables.Load("ItemInstantCost"))
            {
                int upTo = Tables.Int(row, "UpTo");
                if (Tables.Int(row, "CostType") == costType && (upTo == -1 || amount <= upTo))
                {
                    return (int)Math.Ceiling(amount * Tables.Double(row, "Rate"));
                }
            }
            return 0;
        }

        static void Answer(Connection c, S2CBuildingInfo lot)
        {
            if (lot != null)
            {
                c.Send(lot);
            }
        }

        /// <summary>
        /// Keeps the connection as the role's, and counts the world's building queues down every
        /// half second (under the world's lock, as requests are handled).
        /// </summary>
        static void Online(Connection c)
        {
            lock (tickers)
            {
                Dictionary<long, Connection> roles;
                if (!online.TryGetValue(c.World, out roles))
                {
                    roles = new Dictionary<long, Connection>();
                    online[c.World] = roles;
                }
                roles[c.role.role_id] = c;
                if (!tickers.ContainsKey(c.World))
                {
                    tickers[c.World] = new Timer(Tick, c.World, 500, 500);
                }
            }
        }

        /// <summary>The role's connection while it is in the game, else null.</summary>
        public static Connection OnlineConnection(World world, long roleId)
        {
            lock (tickers)
            {
                Dictionary<long, Connection> roles;
                Connection c;
                if (online.TryGetValue(world, out roles) && roles.TryGetValue(roleId, out c) && c.role != null && c.role.role_id == roleId)
                {
                    return c;
                }
                return null;
            }
        }

        /// <summary>Every half second: ends the building queues and the plane quality raises whose time is up.</summary>
        static void Tick(object state)
        {
            World world = (World)state;
            lock (world)
            {
                long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                foreach (KeyValuePair<long, RoleCity> city in world.cities)
                {
                    if (city.Key == 0)
                    {
                        continue;
                    }
                    foreach (PBQueueTimeInfo queue in city.Value.queues.FindAll(q => q.type == QueueType && q.finalTime <= now))
                    {
                        Finish(world, city.Key, city.Value, queue);
                    }
                    foreach (PBQueueTimeInfo queue in city.Value.queues.FindAll(q => q.type == Aircraft.QualityQueue && q.finalTime <= now))
                    {
                        Aircraft.Finish(world, city.Key, city.Value, queue);
                    }
                }
            }
        }
    }
}
