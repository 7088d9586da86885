// Stand-in for the game's login and game server: what a role's city holds, sent when the role enters the game.
using net_pb;

namespace GameServer
{
    public static class City
    {
        /// <summary>
        /// Sent right after S2CEnterGame: the role's guide progress first, the days its server has been
        /// open, its counters, the city's buildings, the running queues, the items, the boosts and their
        /// totals, the fleet (carriers, formations, the barracks' ships), then the role's amounts (the city scene, which the loading opens once the role's amounts
        /// are in, reads all these as it starts), the server's kingdom chat (less the lines of players the
        /// role blocked), then its friends, block list, chat rooms and mail.
        /// </summary>
        public static void Enter(Connection c, Role role)
        {
            RoleCity city = c.World.CityOf(role);
            Guide.Enter(c, role);
            Event.Enter(c, role);
            S2CRoleData data = new S2CRoleData();
            data.datas.AddRange(city.datas);
            c.Send(data);
            S2CMainCityInfo buildings = new S2CMainCityInfo();
            buildings.building_info.AddRange(city.buildings);
            c.Send(buildings);
            S2CQueueTimes queues = new S2CQueueTimes();
            queues.queues.AddRange(city.queues);
            c.Send(queues);
            S2CItemUpdate items = new S2CItemUpdate();
            items.items.AddRange(city.items);
            c.Send(items);
            c.Send(Items.Boosts(city));
            c.Send(RoleBoosts.Of(city, c.World.FleetOf(role.role_id)));
            Fleet.Enter(c, role);
            c.Send(RoleInfo(c.World, role));
            foreach (PBChatMessage line in c.World.ChatOf(role.server_id))
            {
                if (!Chat.Hidden(c.World, role.role_id, line.role_id))
                {
                    c.Send(new S2CChatMessage { msg = line });
                }
            }
            Chat.Enter(c, role);
            Mail.Enter(c, role);
            Quest.Enter(c, role);
            Queue.Formations(c, role);
            Building.Enter(c, role);
        }

        /// <summary>The role's amounts, its city's tile and its hero, as the client keeps them; sent again whenever they change.</summary>
        public static S2CRoleInfo RoleInfo(World world, Role role)
        {
            RoleCity city = world.CityOf(role);
            return new S2CRoleInfo
            {
                role_id = role.role_id,
                oil = city.oil,
                electric = city.electric,
                uranium = city.uranium,
                gold = city.gold,
                vip_level = city.vip_level,
                vip_point = city.vip_point,
                vip_expire_time = city.vip_expire_time,
                city_name = role.name,
                planeInfo = world.FleetOf(role.role_id).made,
                point = new PBPoint { x = city.point.x, y = city.point.y },
                level = city.hero_level,
                avatar = city.avatar,
                serverId = role.server_id,
                loyalty = world.allianceState.LoyaltyOf(role.role_id),
                change_name_count = world.nameChanges.ContainsKey(role.role_id) ? world.nameChanges[role.role_id] : 0,
            };
        }
    }
}
