// Stand-in for the game's login and game server: a role's boost totals, from its buildings, research, VIP and item buffs.
using System;
using System.Collections.Generic;
using net_pb;

namespace GameServer
{
    public static class RoleBoosts
    {
        /// <summary>
        /// The role's boost totals: each building's upgrade row at its level (Boosts_n, BoostsNum_n),
        /// each researched skill's Skill row at its level (BonusID, BonusNum), the VIP level's VIPLimit
        /// row while the VIP time runs (BoostID_n, NUM_n), and each item buff that has not ended (its
        /// id, its count).
        /// </summary>
        public static S2CRoleBoosts Of(RoleCity city, RoleFleet fleet)
        {
            Dictionary<int, int> totals = new Dictionary<int, int>();
            foreach (S2CBuildingInfo lot in city.buildings)
            {
                Dictionary<string, string> building = Tables.Row("Building", lot.type);
                if (building != null && building["Upgrade"] != "0")
                {
                    Add(totals, Tables.Row(building["Upgrade"], lot.level), "Boosts_", "BoostsNum_");
                }
            }
            foreach (PBIntKeyValue skill in fleet.academy)
            {
                Dictionary<string, string> row = Tables.Load("Skill").Find(r => Tables.Int(r, "SkillID") == skill.key && Tables.Int(r, "Skill_Lv") == skill.value);
                Add(totals, Tables.Int(row, "BonusID"), Tables.Int(row, "BonusNum"));
            }
            if (city.vip_expire_time > DateTimeOffset.UtcNow.ToUnixTimeSeconds())
            {
                Add(totals, Tables.Row("VIPLimit", city.vip_level), "BoostID_", "NUM_");
            }
            foreach (PBBoostsLimitCount buff in Items.Boosts(city).buffs)
            {
                Add(totals, buff.id, buff.count);
            }
            S2CRoleBoosts answer = new S2CRoleBoosts();
            foreach (KeyValuePair<int, int> total in totals)
            {
                answer.boosts.Add(new PBIntKeyValue { key = total.Key, value = total.Value });
            }
            return answer;
        }

        /// <summary>The row's boosts: the ids of the columns idColumn1, idColumn2, ... (-1 none) with the values of valueColumn1, ...</summary>
        public static void Add(Dictionary<int, int> totals, Dictionary<string, string> row, string idColumn, string valueColumn)
        {
            for (int k = 1; row != null && row.ContainsKey(idColumn + k); k++)
            {
                Add(totals, Tables.Int(row, idColumn + k), Tables.Int(row, valueColumn + k));
            }
        }

        static void Add(Dictionary<int, int> totals, int id, int value)
        {
            if (id > 0)
            {
                int total;
                totals.TryGetValue(id, out total);
                totals[id] = total + value;
            }
        }
    }
}
