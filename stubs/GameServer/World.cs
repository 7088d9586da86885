// Stand-in for the game's login and game server: the one world in memory, seeded from world.txt.
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    public class World
    {
        public string version;
        public List<WorldServer> servers = new List<WorldServer>();
        public List<Account> accounts = new List<Account>();
        public List<Role> roles = new List<Role>();

        public static World Load(string path)
        {
            World world = new World();
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(path))
            {
                lineNo++;
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] f = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                switch (f[0])
                {
                    case "version":
                        world.version = f[1];
                        break;
                    case "server":
                        world.servers.Add(new WorldServer { id = int.Parse(f[1]), recommend = f[2] == "1", name = Rest(f, 3) });
                        break;
                    case "account":
                        world.accounts.Add(new Account
                        {
                            name = f[1],
                            password = None(f[2]),
                            devicecode = None(f[3]),
                            is_bind = int.Parse(f[4]),
                            last_server_id = int.Parse(f[5]),
                        });
                        break;
                    case "role":
                        world.roles.Add(new Role { account = f[1], server_id = int.Parse(f[2]), role_id = long.Parse(f[3]), name = Rest(f, 4) });
                        break;
                    default:
                        throw new InvalidDataException(path + ":" + lineNo + ": unknown record '" + f[0] + "'");
                }
            }
            return world;
        }

        static string None(string value)
        {
            return value == "-" ? null : value;
        }

        static string Rest(string[] f, int from)
        {
            return string.Join(" ", f, from, f.Length - from);
        }

        public WorldServer FindServer(int id)
        {
            return servers.Find(s => s.id == id);
        }

        public WorldServer RecommendedServer()
        {
            WorldServer server = servers.Find(s => s.recommend);
            return server != null ? server : servers[0];
        }

        public Account FindAccount(string name)
        {
            return accounts.Find(a => a.name == name);
        }

        public Account FindAccountByDevice(string devicecode)
        {
            return accounts.Find(a => a.devicecode != null && a.devicecode == devicecode);
        }

        public List<Role> RolesOf(Account account)
        {
            return roles.FindAll(r => r.account == account.name);
        }

        public Role FindRole(Account account, int serverId)
        {
            return roles.Find(r => r.account == account.name && r.server_id == serverId);
        }

        /// <summary>A device code seen for the first time: a new account, not bound, with no password.</summary>
        public Account NewGuest(string devicecode)
        {
            int n = accounts.Count + 1;
            while (FindAccount("guest" + n) != null)
            {
                n++;
            }
            Account account = new Account { name = "guest" + n, devicecode = devicecode, is_bind = 0 };
            accounts.Add(account);
            return account;
        }

        /// <summary>A new role of the account on the server; its id is server_id * 1000000 + the next number there.</summary>
        public Role NewRole(Account account, int serverId)
        {
            long first = (long)serverId * 1000000;
            long id = first + 1;
            foreach (Role r in roles)
            {
                if (r.server_id == serverId && r.role_id >= id)
                {
                    id = r.role_id + 1;
                }
            }
            Role role = new Role { account = account.name, server_id = serverId, role_id = id, name = "Commander " + (id - first) };
            roles.Add(role);
            return role;
        }
    }
}
