// Stand-in for the game's login and game server: the empire quests of a role and collecting their rewards.
using System.Collections.Generic;
using net_pb;

namespace GameServer
{
    public static class Quest
    {
        const int BuildingQuest = 1001;

        /// <summary>Sent on entering the game: the role's quests, then "the quests changed".</summary>
        public static void Enter(Connection c, Role role)
        {
            c.Send(States(c.World, role));
            c.Send(new S2CMissionInfo { group = 0, state = 1 });
        }

        /// <summary>
        /// Collects an empire quest (type 1): only a finished one whose reward still waits; the reward goes
        /// into the city once and the quest counts as collected. Anything else changes nothing.
        /// </summary>
        public static void Deliver(Connection c, C2SDeliverMission msg)
        {
            if (c.role == null)
            {
                return;
            }
            World world = c.World;
            QuestDef def = world.quests.Find(q => q.id == msg.id);
            Dictionary<int, int> states = StatesOf(world, c.role);
            if (msg.type != 1 || def == null || State(world, c.role, def) != 1)
            {
                c.Send(States(world, c.role));
                return;
            }
            states[def.id] = 2;
            RoleCity city = world.CityOf(c.role);
            city.gold += def.gold > 0 ? def.gold : 0;
            city.electric += def.electric > 0 ? def.electric : 0;
            city.oil += def.oil > 0 ? def.oil : 0;
            city.uranium += def.uranium > 0 ? def.uranium : 0;
            c.Send(City.RoleInfo(world, c.role));
            if (def.item > 0 && def.num > 0)
            {
                PBItem item = city.items.Find(i => i.item_id == def.item);
                if (item == null)
                {
                    item = new PBItem { item_id = def.item, num = 0 };
                    city.items.Add(item);
                }
                item.num += def.num;
                S2CItemUpdate update = new S2CItemUpdate();
                update.items.Add(new PBItem { item_id = item.item_id, num = item.num });
                c.Send(update);
            }
            c.Send(States(world, c.role));
            c.Send(new S2CMissionInfo { group = def.group, state = 2 });
        }

        /// <summary>Every quest of the world with the role's state of it.</summary>
        static S2CEmpireQuests States(World world, Role role)
        {
            S2CEmpireQuests answer = new S2CEmpireQuests();
            foreach (QuestDef def in world.quests)
            {
                answer.quests.Add(new PBIntKeyValue { key = def.id, value = State(world, role, def) });
            }
            return answer;
        }

        /// <summary>0 to do, 1 finished (a building quest is finished once the city has the building at the level), 2 collected.</summary>
        static int State(World world, Role role, QuestDef def)
        {
            int state;
            if (StatesOf(world, role).TryGetValue(def.id, out state) && state != 0)
            {
                return state;
            }
            if (def.type == BuildingQuest)
            {
                foreach (S2CBuildingInfo b in world.CityOf(role).buildings)
                {
                    if (b.type == def.arg1 && !b.is_empty && b.level >= def.arg2)
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

        /// <summary>The role's quest states; a role without any starts with those written for new roles (role 0).</summary>
        static Dictionary<int, int> StatesOf(World world, Role role)
        {
            Dictionary<int, int> states;
            if (!world.questStates.TryGetValue(role.role_id, out states))
            {
                Dictionary<int, int> start;
                states = world.questStates.TryGetValue(0, out start) ? new Dictionary<int, int>(start) : new Dictionary<int, int>();
                world.questStates[role.role_id] = states;
            }
            return states;
        }
    }
}
