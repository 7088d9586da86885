// Stand-in for the game's login and game server: an account's role on one server.
namespace GameServer
{
    public class Role
    {
        public string account;
        public int server_id;
        public long role_id;
        public string name;
    }
}
