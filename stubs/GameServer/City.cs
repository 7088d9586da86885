// Stand-in for the game's login and game server: what a role's city holds, sent when the role enters the game.
using net_pb;

namespace GameServer
{
    public static class City
    {
        /// <summary>
        /// Sent right after S2CEnterGame: the role's amounts, its counters, the city's buildings, the
        /// running queues, the items, then the server's kingdom chat.
        /// </summary>
        public static void Enter(Connection c, Role role)
        {
            RoleCity city = c.World.CityOf(role);
            c.Send(new S2CRoleInfo
            {
                role_id = role.role_id,
                oil = city.oil,
                electric = city.electric,
                uranium = city.uranium,
                gold = city.gold,
                vip_level = city.vip_level,
                city_name = role.name,
                planeInfo = new PBHavePlaneInfo(),
            });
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
            foreach (PBChatMessage line in c.World.ChatOf(role.server_id))
            {
                c.Send(new S2CChatMessage { msg = line });
            }
            Building.Enter(c, role);
        }
    }
}
