// Stand-in for the game's login and game server: a role's city, what the client gets on entering the game.
using System.Collections.Generic;
using net_pb;

namespace GameServer
{
    public class RoleCity
    {
        public int vip_level;
        public long gold;
        public long oil;
        public long electric;
        public long uranium;
        public int vip_point;
        public long vip_expire_time;   // unix seconds; the VIP time runs while it is ahead of now
        public long queue_item_time;   // unix seconds; the second builder, opened with an item, works while it is ahead of now
        public List<PBRoleData> datas = new List<PBRoleData>();          // counters by type (32 total power ...)
        public List<S2CBuildingInfo> buildings = new List<S2CBuildingInfo>();
        public List<PBItem> items = new List<PBItem>();
        public List<PBQueueTimeInfo> queues = new List<PBQueueTimeInfo>(); // finalTime in unix seconds
        public List<S2CWarShipFormation> formations = new List<S2CWarShipFormation>(); // the fleets, by formation id
        public List<S2CTroopInfo> wounded = new List<S2CTroopInfo>();      // wounded ships in the hospital by troop type
        public PBPoint point = new PBPoint();                               // the city's tile on the world map
        public List<PBBoostsLimitCount> buffs = new List<PBBoostsLimitCount>(); // boosts turned on, times in unix seconds
        public int hero_level = 1;
        public long hero_exp;
        public string avatar = string.Empty;                                // the hero's head (HeroImage HeadRes)

        /// <summary>
        /// A city of its own for a new role, made from the one written for new roles; its queues start
        /// now (unix seconds) and last as long as theirs.
        /// </summary>
        public RoleCity Copy(long now)
        {
            RoleCity city = (RoleCity)MemberwiseClone();
            city.datas = new List<PBRoleData>();
            foreach (PBRoleData d in datas)
            {
                city.datas.Add(new PBRoleData { type = d.type, data = d.data });
            }
            city.buildings = new List<S2CBuildingInfo>();
            foreach (S2CBuildingInfo b in buildings)
            {
                city.buildings.Add(new S2CBuildingInfo { id = b.id, type = b.type, level = b.level, state = b.state, is_empty = b.is_empty, unlock = b.unlock, summary_time = b.summary_time });
            }
            city.items = new List<PBItem>();
            foreach (PBItem i in items)
            {
                city.items.Add(new PBItem { item_id = i.item_id, num = i.num });
            }
            city.point = new PBPoint { x = point.x, y = point.y };
            city.buffs = new List<PBBoostsLimitCount>();
            city.wounded = new List<S2CTroopInfo>();
            city.queues = new List<PBQueueTimeInfo>();
            foreach (PBQueueTimeInfo q in queues)
            {
                PBStrings args = new PBStrings();
                args.values.AddRange(q.args.values);
                long length = q.finalTime - q.beginTime;
                city.queues.Add(new PBQueueTimeInfo { type = q.type, index = q.index, args = args, beginTime = (int)now, endTime = (int)(now + length), finalTime = now + length });
            }
            return city;
        }
    }
}
