// Stand-in for the game's login and game server: a player account.
namespace GameServer
{
    public class Account
    {
        public string name;
        public string password;   // null: no password (a device account)
        public string devicecode; // null: not known by a device code
        public int is_bind;       // 0 device account (not bound), 1 bound account
        public int last_server_id;
    }
}
