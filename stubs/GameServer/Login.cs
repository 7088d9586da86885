// Stand-in for the game's login and game server: the version check, login, server choice and login auth.
using System;
using net_pb;

namespace GameServer
{
    public static class Login
    {
        const int ErrorLogin = 6;       // Text id: wrong account or password
        const int ErrorServer = 3;      // Text id: unknown server
        const int ErrorRole = 4;        // Text id: unknown account or role

        public static void CheckVersion(Connection c, C2SCheckVersion msg)
        {
            c.Send(new S2CCheckVersion { result = 0, version = c.World.version });
        }

        public static void LoginAccount(Connection c, C2SLogin msg)
        {
            World world = c.World;
            Account account = null;
            if (msg.type == 1)
            {
                // The device code comes in the account field (typed, or the sign-in SDK's device id).
                account = world.FindAccountByDevice(msg.account);
                if (account == null && !string.IsNullOrEmpty(msg.account))
                {
                    // A device seen for the first time logs in as a guest with a role on the recommended server.
                    account = world.NewGuest(msg.account);
                    Role role = world.NewRole(account, world.RecommendedServer().id);
                    account.last_server_id = role.server_id;
                }
            }
            else if (msg.type == 2)
            {
                account = world.FindAccount(msg.account);
                if (account != null && (account.password == null || account.password != msg.password))
                {
                    account = null;
                }
            }
            if (account == null)
            {
                c.Send(new S2CLogin { result = ErrorLogin });
                return;
            }
            c.account = account;
            S2CLogin answer = new S2CLogin { result = 0, is_bind = account.is_bind, account = account.name, last_server_id = account.last_server_id };
            foreach (WorldServer s in world.servers)
            {
                answer.server_list.Add(new PBServerInfo { server_id = s.id, server_name = s.name, is_recommend = s.recommend ? 1 : 0 });
            }
            foreach (Role r in world.RolesOf(account))
            {
                answer.roles.Add(new PBRoleServer { server_id = r.server_id, role_id = r.role_id });
            }
            c.Send(answer);
        }

        public static void EnterServer(Connection c, C2SEnterServer msg)
        {
            World world = c.World;
            if (c.account == null)
            {
                c.Send(new S2CEnterServer { result = ErrorRole });
                return;
            }
            // An id of 1000000 or more is a role id; its server is id / 1000000.
            int serverId = msg.id >= 1000000 ? (int)(msg.id / 1000000) : (int)msg.id;
            WorldServer server = world.FindServer(serverId);
            if (server == null)
            {
                c.Send(new S2CEnterServer { result = ErrorServer });
                return;
            }
            Role role = world.FindRole(c.account, serverId);
            if (role == null)
            {
                role = world.NewRole(c.account, serverId);
            }
            c.account.last_server_id = serverId;
            c.Send(new S2CEnterServer { result = 0, server_id = serverId, role_id = role.role_id, ip = "127.0.0.1", port = c.server.Port });
        }

        public static void LoginAuth(Connection c, C2SLoginAuth msg)
        {
            World world = c.World;
            Account account = world.FindAccount(msg.account);
            Role role = account == null ? null : world.FindRole(account, msg.server_id);
            if (role == null || role.role_id != msg.role_id)
            {
                c.Send(new S2CEnterGame { result = ErrorRole });
                return;
            }
            c.account = account;
            c.role = role;
            c.Send(new S2CEnterGame { result = 0, role_id = role.role_id, role_name = role.name, server_id = role.server_id, server_time = Now() });
            City.Enter(c, role);
            Alliance.Enter(c, role);
        }

        public static void ServerTime(Connection c, C2SServerTime msg)
        {
            c.Send(new S2CServerTime { server_time = Now() });
        }

        public static void LoginOut(Connection c, C2SLoginOut msg)
        {
        }

        public static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }
    }
}
