// Stand-in for the game's login and game server: what the server knows of each item, read from the game's own item table (Resources/Data/Item.txt).
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    public class ItemTable
    {
        /// <summary>The item's type (101 gold, 102 uranium, 103 electricity, 104 oil, 301 a boost ...).</summary>
        public int type;
        /// <summary>The gold price of one.</summary>
        public int cost;
        /// <summary>What a use gives: a boost's seconds, its RoleBoosts id and its count.</summary>
        public int arg1;
        public int arg2;
        public int arg3;

        static Dictionary<int, ItemTable> items;

        /// <summary>The item of the id, null for an id that the table does not know.</summary>
        public static ItemTable Find(int id)
        {
            if (items == null)
            {
                items = Load();
            }
            ItemTable item;
            return items.TryGetValue(id, out item) ? item : null;
        }

        static Dictionary<int, ItemTable> Load()
        {
            Dictionary<int, ItemTable> table = new Dictionary<int, ItemTable>();
            string path = Find(Directory.GetCurrentDirectory()) ?? Find(AppContext.BaseDirectory);
            if (path == null)
            {
                Console.Error.WriteLine("gameserver: Resources/Data/Item.txt not found");
                return table;
            }
            string[] lines = File.ReadAllLines(path);
            List<string> names = new List<string>(lines[0].Split('\t'));
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length == 0)
                {
                    continue;
                }
                string[] f = lines[i].Split('\t');
                table[int.Parse(f[names.IndexOf("ItemID")])] = new ItemTable
                {
                    type = int.Parse(f[names.IndexOf("ItemType")]),
                    cost = int.Parse(f[names.IndexOf("Cost")]),
                    arg1 = int.Parse(f[names.IndexOf("Arg1")]),
                    arg2 = int.Parse(f[names.IndexOf("Arg2")]),
                    arg3 = int.Parse(f[names.IndexOf("Arg3")]),
                };
            }
            return table;
        }

        /// <summary>The item table in the first folder up from start that has Resources/Data/Item.txt.</summary>
        static string Find(string start)
        {
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                string path = Path.Combine(d.FullName, "Resources", "Data", "Item.txt");
                if (File.Exists(path))
                {
                    return path;
                }
            }
            return null;
        }
    }
}
