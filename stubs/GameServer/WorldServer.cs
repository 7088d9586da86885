// Stand-in for the game's login and game server: one game server of the server list.
namespace GameServer
{
    public class WorldServer
    {
        public int id;
        public string name;
        public bool recommend;
    }
}
