// Stand-in for the game's login and game server: one of the world's events (a row of the Event table).
namespace GameServer
{
    public class WorldEvent
    {
        public int id;         // the Event table's ID
        public int kind;       // the Event table's Object: 1 kingdom, 2 personal, 3 alliance
        public int eventType;
        public int startHour;  // runs from startHour (UTC) up to overHour
        public int overHour;
    }
}
