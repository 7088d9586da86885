// Stand-in for the game's login and game server: the store's offers and purchase checks; no purchase is ever paid.
using System;
using System.Collections.Generic;
using System.Globalization;
using net_pb;

namespace GameServer
{
    public static class Shop
    {
        /// <summary>
        /// The pay offers of the role's server, then the monthly cards (specialGoods 3) that the
        /// role has bought.
        /// </summary>
        public static void GetPayRewards(Connection c, C2SGetPayRewards msg)
        {
            if (c.role == null)
            {
                return;
            }
            S2CPayRewards answer = new S2CPayRewards();
            answer.payReward.AddRange(OffersOf(c.World, c.role.server_id));
            c.Send(answer);
            S2CMonthRewards months = new S2CMonthRewards { ids = new PBInts() };
            foreach (S2CPayReward offer in answer.payReward)
            {
                if (offer.specialGoods == 3 && Bought(c.World, c.role, offer.id).arg2 > 0)
                {
                    months.ids.ids.Add(offer.id);
                }
            }
            c.Send(months);
        }

        /// <summary>
        /// The offer that the full-screen button shows: of the server's full-screen offers
        /// (rewardSpecial 1) running now and not bought up to their limit, the first by
        /// rewardOrder; -1 when there is none.
        /// </summary>
        public static void FullScreenGet(Connection c, C2SFullScreenGet msg)
        {
            if (c.role == null)
            {
                return;
            }
            S2CPayReward best = null;
            DateTime now = DateTime.Now;
            foreach (S2CPayReward offer in OffersOf(c.World, c.role.server_id))
            {
                if (offer.rewardSpecial != 1 || Date(offer.startingTime) > now || Date(offer.rewardTs) < now)
                {
                    continue;
                }
                if (offer.rewardLimit > 0 && Bought(c.World, c.role, offer.id).arg2 >= offer.rewardLimit)
                {
                    continue;
                }
                if (best == null || offer.rewardOrder < best.rewardOrder)
                {
                    best = offer;
                }
            }
            c.Send(new S2CFullScreen { pay_id = best != null ? best.id : -1 });
        }

        /// <summary>
        /// Whether the role may buy the pack or offer: value 1 when it has bought it up to its
        /// limit (a gold pack's daily limit, an offer's limit in all), else 0.
        /// </summary>
        public static void PayCheck(Connection c, C2SPayCheck msg)
        {
            if (c.role == null)
            {
                return;
            }
            PBArg3 bought = Bought(c.World, c.role, msg.pay_id);
            int limit;
            bool reached = false;
            if (c.World.packLimits.TryGetValue(msg.pay_id, out limit))
            {
                reached = limit > 0 && bought.arg3 >= limit;
            }
            else
            {
                S2CPayReward offer = OffersOf(c.World, c.role.server_id).Find(o => o.id == msg.pay_id);
                reached = offer != null && offer.rewardLimit > 0 && bought.arg2 >= offer.rewardLimit;
            }
            c.Send(new S2CPayCheck { info = new PBIntKeyValue { key = msg.pay_id, value = reached ? 1 : 0 } });
        }

        /// <summary>
        /// A new pass-through argument for a purchase (the role id and the order's number). The
        /// order stays unpaid: nothing here pays it.
        /// </summary>
        public static void ThroughArgs(Connection c, C2SThroughArgs msg)
        {
            if (c.role == null)
            {
                return;
            }
            string arg = c.role.role_id + "-" + (c.World.orders.Count + 1);
            c.World.orders.Add(arg);
            c.Send(new S2CThroughArgs { arg = arg });
        }

        static List<S2CPayReward> OffersOf(World world, int serverId)
        {
            List<S2CPayReward> offers;
            return world.payRewards.TryGetValue(serverId, out offers) ? offers : new List<S2CPayReward>();
        }

        /// <summary>The role's purchases of the pay id (zeros when it bought none).</summary>
        static PBArg3 Bought(World world, Role role, int payId)
        {
            List<PBArg3> list;
            PBArg3 bought = world.charges.TryGetValue(role.role_id, out list) ? list.Find(a => a.arg1 == payId) : null;
            return bought != null ? bought : new PBArg3 { arg1 = payId };
        }

        static DateTime Date(string text)
        {
            return DateTime.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
