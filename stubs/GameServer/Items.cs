// Stand-in for the game's login and game server: the bag — using, buying, and buying and using at once, computed from the role's city and the game's item table.
using System;
using net_pb;

namespace GameServer
{
    public static class Items
    {
        /// <summary>The Text id of a refused purchase: the role's gold is less than the price.</summary>
        public const int GoldNotEnough = -10100;
        /// <summary>The Text id of a use of more than the role holds.</summary>
        public const int ItemNotEnough = -10101;
        /// <summary>The Text id of a use of an item whose effect needs a target that the request does not name.</summary>
        public const int ItemNoEffect = -10102;

        /// <summary>Uses num of the item: takes them from the bag and gives what they do.</summary>
        public static void Use(Connection c, C2SItemUse msg)
        {
            if (c.role == null)
            {
                return;
            }
            int refused = Apply(c, c.World.CityOf(c.role), msg.item_id, msg.num);
            if (refused != 0)
            {
                c.Send(new S2CError { text_id = refused });
            }
        }

        /// <summary>Buys one of the item for its gold price.</summary>
        public static void Buy(Connection c, C2SItemBuy msg)
        {
            if (c.role == null)
            {
                return;
            }
            int refused = Pay(c.World.CityOf(c.role), msg.item_id);
            if (refused != 0)
            {
                c.Send(new S2CError { text_id = refused });
                return;
            }
            SendItem(c, c.World.CityOf(c.role), msg.item_id);
            c.Send(City.RoleInfo(c.World, c.role));
            c.Send(new S2CItemBuy { item_id = msg.item_id });
        }

        /// <summary>Buys one of the item and uses it at once.</summary>
        public static void BuyAndUse(Connection c, C2SItemBuyAndUse msg)
        {
            if (c.role == null)
            {
                return;
            }
            RoleCity city = c.World.CityOf(c.role);
            int refused = Pay(city, msg.item_id);
            if (refused == 0)
            {
                refused = Apply(c, city, msg.item_id, 1);
            }
            if (refused != 0)
            {
                c.Send(new S2CError { text_id = refused });
            }
        }

        /// <summary>Takes the price of one from the role's gold and puts one in the bag; a Text id when refused.</summary>
        public static int Pay(RoleCity city, int itemId)
        {
            ItemTable item = ItemTable.Find(itemId);
            if (item == null || item.cost <= 0)
            {
                return ItemNoEffect;
            }
            if (city.gold < item.cost)
            {
                return GoldNotEnough;
            }
            city.gold -= item.cost;
            PBItem owned = city.items.Find(i => i.item_id == itemId);
            if (owned == null)
            {
                city.items.Add(new PBItem { item_id = itemId, num = 1 });
            }
            else
            {
                owned.num++;
            }
            return 0;
        }

        /// <summary>
        /// Takes num of the item from the bag and gives their effect: a resource item (101 gold, 102
        /// uranium, 103 electricity, 104 oil) adds its count to the resource, a boost item (301, or 401 the
        /// base's shield) turns on its boost (Arg2) at its count (Arg3) for Arg1 seconds each, added to what is left of
        /// the same boost, a speed-up item (201) speeds the building queue that ends first up by
        /// Arg1 seconds each, a builder item (603) keeps the second builder Arg1 seconds longer, a VIP
        /// item adds Arg1 VIP points (1001, up to the VIPLimit tiers they reach) or Arg1 seconds of VIP time (1002).
        /// Then the new count, the role's amounts and the boosts with their totals go to the client.
        /// A Text id when refused.
        /// </summary>
        static int Apply(Connection c, RoleCity city, int itemId, int num)
        {
            ItemTable item = ItemTable.Find(itemId);
            PBItem owned = city.items.Find(i => i.item_id == itemId);
            if (num <= 0 || owned == null || owned.num < num)
            {
                return ItemNotEnough;
            }
            if (item == null)
            {
                return ItemNoEffect;
            }
            bool boost = false;
            switch (item.type)
            {
                case 101:
                    city.gold += num;
                    break;
                case 102:
                    city.uranium += num;
                    break;
                case 103:
                    city.electric += num;
                    break;
                case 104:
                    city.oil += num;
                    break;
                case 301:
                case 401:
                    AddBoost(city, item.arg2, item.arg3, (long)item.arg1 * num);
                    boost = true;
                    break;
                case 201:
                    if (!Queue.SpeedUpBuilding(c, city, (long)item.arg1 * num))
                    {
                        return ItemNoEffect;
                    }
                    break;
                case 1001:
                    city.vip_point += item.arg1 * num;
                    while (Tables.Row("VIPLimit", city.vip_level + 1) != null && Tables.Int(Tables.Row("VIPLimit", city.vip_level + 1), "NeedPt") <= city.vip_point)
                    {
                        city.vip_level++;
                    }
                    break;
                case 1002:
                    city.vip_expire_time = Math.Max(city.vip_expire_time, DateTimeOffset.UtcNow.ToUnixTimeSeconds()) + (long)item.arg1 * num;
                    break;
                case 603:
                    city.queue_item_time = Math.Max(city.queue_item_time, DateTimeOffset.UtcNow.ToUnixTimeSeconds()) + (long)item.arg1 * num;
                    c.Send(new S2CQueueItemTime { item_time = city.queue_item_time });
                    break;
                default:
                    return ItemNoEffect;
            }
            Take(c, city, owned, num);
            if (boost)
            {
                c.Send(Boosts(city));
                c.Send(RoleBoosts.Of(city, c.World.FleetOf(c.role.role_id)));
            }
            return 0;
        }

        /// <summary>
        /// Takes one of the item from the bag for an effect that the caller gives (a march's speed-up
        /// or recall); with none held, one is bought for its gold price first. A Text id when refused.
        /// </summary>
        public static int UseOne(Connection c, RoleCity city, int itemId)
        {
            PBItem owned = city.items.Find(i => i.item_id == itemId);
            int refused = owned != null && owned.num > 0 ? 0 : Pay(city, itemId);
            if (refused == 0)
            {
                Take(c, city, city.items.Find(i => i.item_id == itemId), 1);
            }
            return refused;
        }

        /// <summary>Takes num of the held item from the bag; its new count and the role's amounts go to the client.</summary>
        static void Take(Connection c, RoleCity city, PBItem owned, int num)
        {
            owned.num -= num;
            if (owned.num == 0)
            {
                city.items.Remove(owned);
            }
            SendItem(c, city, owned.item_id);
            c.Send(City.RoleInfo(c.World, c.role));
        }

        /// <summary>
        /// Turns the boost on for seconds more: a boost still running at the same count goes on from
        /// its end, one at another count (or one that ended) starts again now.
        /// </summary>
        static void AddBoost(RoleCity city, int boostId, int count, long seconds)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            PBBoostsLimitCount buff = city.buffs.Find(b => b.id == boostId);
            if (buff == null)
            {
                buff = new PBBoostsLimitCount { id = boostId };
                city.buffs.Add(buff);
            }
            if (buff.count != count || buff.end_time <= now)
            {
                buff.count = count;
                buff.begin_time = (int)now;
                buff.end_time = (int)now;
            }
            buff.end_time += (int)seconds;
        }

        /// <summary>The role's boosts that have not ended yet.</summary>
        public static S2CBuffs Boosts(RoleCity city)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            city.buffs.RemoveAll(b => b.end_time <= now);
            S2CBuffs answer = new S2CBuffs();
            answer.buffs.AddRange(city.buffs);
            return answer;
        }

        /// <summary>The bag's count of the item (0 when gone).</summary>
        public static void SendItem(Connection c, RoleCity city, int itemId)
        {
            PBItem owned = city.items.Find(i => i.item_id == itemId);
            S2CItemUpdate update = new S2CItemUpdate();
            update.items.Add(new PBItem { item_id = itemId, num = owned != null ? owned.num : 0 });
            c.Send(update);
        }
    }
}
