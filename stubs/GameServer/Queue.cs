// Stand-in for the game's login and game server: speeding a running queue up with speed-up items, bought with gold when the player holds too few.
using System;
using net_pb;

namespace GameServer
{
    public static class Queue
    {
        /// <summary>
        /// C2SQueueTimeSpeedUp type 1: num speed-up items on the queue. Those the player holds are
        /// used first; the rest are bought at the item's price in gold (the item table's Cost).
        /// Without gold enough for them nothing changes and the refusal goes back; an unknown queue or
        /// item changes nothing. The queue's end moves back by the items' seconds (Arg1); a queue whose
        /// end has come finishes.
        /// </summary>
        public static void SpeedUp(Connection c, C2SQueueTimeSpeedUp msg)
        {
            if (c.role == null || msg.type != 1)
            {
                return;
            }
            RoleCity city = c.World.CityOf(c.role);
            PBQueueTimeInfo queue = city.queues.Find(q => q.type == msg.queue_type && q.index == msg.index);
            ItemTable item = ItemTable.Find(msg.item_id);
            if (queue == null || item == null)
            {
                return;
            }
            int num = Math.Max(1, msg.num);
            PBItem held = city.items.Find(i => i.item_id == msg.item_id);
            int used = held == null ? 0 : Math.Min(held.num, num);
            long cost = (long)(num - used) * item.cost;
            if (cost > city.gold)
            {
                c.Send(new S2CError { text_id = Items.GoldNotEnough });
                return;
            }
            city.gold -= cost;
            if (used > 0)
            {
                held.num -= used;
                S2CItemUpdate items = new S2CItemUpdate();
                items.items.Add(new PBItem { item_id = held.item_id, num = held.num });
                c.Send(items);
            }
            if (cost > 0)
            {
                c.Send(City.RoleInfo(c.World, c.role));
            }
            Advance(c, city, queue, (long)item.arg1 * num);
        }

        /// <summary>
        /// A speed-up item used on its own (C2SItemUse): the city's building queue that ends first
        /// moves back by the seconds. False when no building queue runs.
        /// </summary>
        public static bool SpeedUpBuilding(Connection c, RoleCity city, long seconds)
        {
            PBQueueTimeInfo first = null;
            foreach (PBQueueTimeInfo queue in city.queues.FindAll(q => q.type == Building.QueueType))
            {
                if (first == null || queue.finalTime < first.finalTime)
                {
                    first = queue;
                }
            }
            if (first == null)
            {
                return false;
            }
            Advance(c, city, first, seconds);
            return true;
        }

        /// <summary>The queue's end moves back by the seconds; a queue whose end has come finishes.</summary>
        static void Advance(Connection c, RoleCity city, PBQueueTimeInfo queue, long seconds)
        {
            queue.finalTime -= seconds;
            queue.endTime = (int)queue.finalTime;
            if (queue.finalTime <= DateTimeOffset.UtcNow.ToUnixTimeSeconds())
            {
                Finish(c, city, queue);
            }
            else
            {
                S2CQueueTimes queues = new S2CQueueTimes();
                queues.queues.Add(queue);
                c.Send(queues);
            }
        }

        /// <summary>Sent on entering the game: each of the role's fleets with its state (FormationState).</summary>
        public static void Formations(Connection c, Role role)
        {
            foreach (S2CWarShipFormation formation in c.World.CityOf(role).formations)
            {
                c.Send(formation);
            }
        }

        /// <summary>
        /// The queue leaves the city; a building queue (type 1) ends as its timer would (Building.Finish).
        /// </summary>
        static void Finish(Connection c, RoleCity city, PBQueueTimeInfo queue)
        {
            if (queue.type == 1)
            {
                Building.Finish(c.World, c.role.role_id, city, queue);
                return;
            }
            city.queues.Remove(queue);
            c.Send(new S2CQueueTimeFinish { type = queue.type, index = queue.index });
        }
    }
}
