// Stand-in for the game's login and game server: the player's switches (role data entries) that the settings change.
using net_pb;

namespace GameServer
{
    public static class Settings
    {
        /// <summary>
        /// Sets the role data entry to the value asked for and sends the changed entry back.
        /// </summary>
        public static void PushNotification(Connection c, C2SPushNotification msg)
        {
            if (c.role == null)
            {
                return;
            }
            RoleCity city = c.World.CityOf(c.role);
            PBRoleData entry = city.datas.Find(d => d.type == msg.type);
            if (entry == null)
            {
                entry = new PBRoleData { type = msg.type };
                city.datas.Add(entry);
            }
            entry.data = msg.value;
            S2CRoleData answer = new S2CRoleData();
            answer.datas.Add(new PBRoleData { type = entry.type, data = entry.data });
            c.Send(answer);
        }
    }
}
