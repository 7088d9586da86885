// Stand-in for the game's login and game server: one empire quest as the server knows it.
namespace GameServer
{
    public class QuestDef
    {
        public int id;
        public int group;     // the quest list's category, from 1
        public int type;      // 1001: a building of type arg1 at level arg2 or more finishes it
        public int arg1;
        public int arg2;
        public long gold;     // what collecting it gives; -1 none
        public long electric;
        public long oil;
        public long uranium;
        public int item;      // an item id (-1 none) and how many
        public int num;
    }
}
