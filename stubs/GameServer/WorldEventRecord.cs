// Stand-in for the game's login and game server: a past event and its final ranking.
using System.Collections.Generic;

namespace GameServer
{
    public class WorldEventRecord
    {
        public int kind;
        public int eventType;
        public string time;
        public List<KeyValuePair<long, long>> ranking = new List<KeyValuePair<long, long>>(); // role ids (alliance ids for kind 3) and their points, first place first
    }
}
