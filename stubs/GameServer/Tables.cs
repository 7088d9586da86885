// Stand-in for the game's login and game server: the game's data tables (Resources/Data) that the server's rules read.
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    public static class Tables
    {
        static readonly Dictionary<string, List<Dictionary<string, string>>> loaded = new Dictionary<string, List<Dictionary<string, string>>>();

        /// <summary>
        /// The row of the table whose first column is the id, as column name to value; null when none.
        /// </summary>
        public static Dictionary<string, string> Row(string table, int id)
        {
            string key = id.ToString();
            foreach (Dictionary<string, string> row in Load(table))
            {
                if (row[""] == key)
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// The rows of the table in file order; each row also holds its first column under "".
        /// </summary>
        public static List<Dictionary<string, string>> Load(string table)
        {
            lock (loaded)
            {
                List<Dictionary<string, string>> rows;
                if (loaded.TryGetValue(table, out rows))
                {
                    return rows;
                }
                rows = new List<Dictionary<string, string>>();
                string[] lines = File.ReadAllLines(Path.Combine(DataFolder(), table + ".txt"));
                string[] names = lines[0].Split('\t');
                for (int i = 1; i < lines.Length; i++)
                {
                    if (lines[i].Trim().Length == 0)
                    {
                        continue;
                    }
                    string[] values = lines[i].Split('\t');
                    Dictionary<string, string> row = new Dictionary<string, string>();
                    for (int j = 0; j < names.Length && j < values.Length; j++)
                    {
                        row[names[j]] = values[j];
                    }
                    row[""] = values[0];
                    rows.Add(row);
                }
                loaded[table] = rows;
                return rows;
            }
        }

        public static int Int(Dictionary<string, string> row, string column)
        {
            string value;
            return row != null && row.TryGetValue(column, out value) ? (int)double.Parse(value, System.Globalization.CultureInfo.InvariantCulture) : 0;
        }

        public static double Double(Dictionary<string, string> row, string column)
        {
            string value;
            return row != null && row.TryGetValue(column, out value) ? double.Parse(value, System.Globalization.CultureInfo.InvariantCulture) : 0;
        }

        /// <summary>
        /// Resources/Data of the game, found upwards from the program's folder or the working folder.
        /// </summary>
        static string DataFolder()
        {
            foreach (string start in new string[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                DirectoryInfo dir = new DirectoryInfo(start);
                while (dir != null)
                {
                    string data = Path.Combine(dir.FullName, "Resources", "Data");
                    if (File.Exists(Path.Combine(data, "Building.txt")))
                    {
                        return data;
                    }
                    dir = dir.Parent;
                }
            }
            throw new DirectoryNotFoundException("Resources/Data not found");
        }
    }
}
