// Stand-in for the game's login and game server: the player and alliance rankings of a server, computed from the world.
using System;
using System.Collections.Generic;
using net_pb;

namespace GameServer
{
    public static class Ranking
    {
        /// <summary>The most rankers a ranking lists (the client pages through 100).</summary>
        const int MaxRankers = 100;

        /// <summary>
        /// The rankers of one statistic on the server, best first (type flag 1 the roles that have
        /// fought a battle, 2 the alliances that have an amount of it). Equal amounts keep the lower id first.
        /// </summary>
        public static List<PBRanker> Rankers(World world, int serverId, int typeFlag, int statId)
        {
            List<PBRanker> list = new List<PBRanker>();
            if (typeFlag == 1)
            {
                foreach (Role role in world.roles)
                {
                    RoleCity city;
                    if (role.server_id == serverId && world.cities.TryGetValue(role.role_id, out city) && Profiles.Data(city, 1) + Profiles.Data(city, 2) > 0)
                    {
                        long value = RoleStat(city, statId);
                        PBAlliance alliance = world.allianceState.AllianceOf(world, role.role_id);
                        list.Add(new PBRanker
                        {
                            role_id = role.role_id,
                            role_name = role.name,
                            avatar = string.Empty,
                            aliance_tag = alliance != null ? alliance.tag : string.Empty,
                            aliance_name = alliance != null ? alliance.name : string.Empty,
                            allianceId = alliance != null ? alliance.id : 0,
                            aliance_icon = alliance != null ? alliance.symbol : string.Empty,
                            value = value,
                        });
                    }
                }
                list.Sort(delegate (PBRanker x, PBRanker y) { return x.value != y.value ? y.value.CompareTo(x.value) : x.role_id.CompareTo(y.role_id); });
            }
            else if (typeFlag == 2)
            {
                foreach (PBAlliance alliance in world.AlliancesOf(serverId))
                {
                    long value;
                    if (TryStat(world.allianceStats, alliance.id, statId, out value))
                    {
                        list.Add(new PBRanker
                        {
                            allianceId = alliance.id,
                            aliance_tag = alliance.tag,
                            aliance_name = alliance.name,
                            aliance_icon = alliance.symbol,
                            role_id = alliance.role_id,
                            role_name = alliance.role_name,
                            value = value,
                        });
                    }
                }
                list.Sort(delegate (PBRanker x, PBRanker y) { return x.value != y.value ? y.value.CompareTo(x.value) : x.allianceId.CompareTo(y.allianceId); });
            }
            if (list.Count > MaxRankers)
            {
                list.RemoveRange(MaxRankers, list.Count - MaxRankers);
            }
            return list;
        }

        /// <summary>The first of each player ranking (type flag 1), or of each statistic that an alliance has (2), on the server, by statistic id.</summary>
        public static List<S2CRanking> Tops(World world, int serverId, int typeFlag)
        {
            SortedSet<int> statIds = typeFlag == 1 ? RoleStatIds() : new SortedSet<int>();
            if (typeFlag == 2)
            {
                foreach (Dictionary<int, long> owned in world.allianceStats.Values)
                {
                    statIds.UnionWith(owned.Keys);
                }
            }
            List<S2CRanking> tops = new List<S2CRanking>();
            foreach (int statId in statIds)
            {
                List<PBRanker> rankers = Rankers(world, serverId, typeFlag, statId);
                if (rankers.Count > 0)
                {
                    tops.Add(new S2CRanking { dataType = statId, ranker = rankers[0] });
                }
            }
            return tops;
        }

        /// <summary>
        /// One ranking for the role: its rankers and the place of the role (type flag 1) or of the
        /// role's alliance (2) in it, 0 when not in it.
        /// </summary>
        public static S2CRankingDetail Detail(World world, Role role, int typeFlag, int statId)
        {
            S2CRankingDetail detail = new S2CRankingDetail();
            if (role == null)
            {
                return detail;
            }
            detail.ranker.AddRange(Rankers(world, role.server_id, typeFlag, statId));
            PBAlliance alliance = world.allianceState.AllianceOf(world, role.role_id);
            for (int i = 0; i < detail.ranker.Count; i++)
            {
                PBRanker r = detail.ranker[i];
                if ((typeFlag == 1 && r.role_id == role.role_id) || (typeFlag == 2 && alliance != null && r.allianceId == alliance.id))
                {
                    detail.myRanking = i + 1;
                    break;
                }
            }
            return detail;
        }

        /// <summary>The role's place in each player ranking that it is in, by statistic id (0 the first).</summary>
        public static List<PBIntKeyValue> Places(World world, Role role)
        {
            List<PBIntKeyValue> places = new List<PBIntKeyValue>();
            foreach (int statId in RoleStatIds())
            {
                int place = role == null ? -1 : Rankers(world, role.server_id, 1, statId).FindIndex(r => r.role_id == role.role_id);
                if (place >= 0)
                {
                    places.Add(new PBIntKeyValue { key = statId, value = place });
                }
            }
            return places;
        }

        /// <summary>The rankings window: the first of each player and each alliance ranking of the role's server.</summary>
        public static void Rankings(Connection c, C2SRankings msg)
        {
            S2CRankings answer = new S2CRankings();
            if (c.role != null)
            {
                answer.user_rankings.AddRange(Tops(c.World, c.role.server_id, 1));
                answer.alliance_rankings.AddRange(Tops(c.World, c.role.server_id, 2));
            }
            c.Send(answer);
        }

        /// <summary>One ranking (type flag 1 players, 2 alliances) with the role's own place.</summary>
        public static void RankingDetail(Connection c, C2SRankingDetail msg)
        {
            c.Send(Detail(c.World, c.role, msg.type_flag, msg.type_id));
        }

        /// <summary>The places of the asked role (one of the world, or the connection's own) in the player rankings.</summary>
        public static void UserRanking(Connection c, C2SUserRanking msg)
        {
            Role role = c.World.roles.Find(r => r.role_id == msg.role_id);
            S2CUserRanking answer = new S2CUserRanking();
            answer.rankings.AddRange(Places(c.World, role != null ? role : c.role));
            c.Send(answer);
        }

        /// <summary>The statistics that the player rankings rank: the Stats table's rows with If_Rank 1.</summary>
        static SortedSet<int> RoleStatIds()
        {
            SortedSet<int> statIds = new SortedSet<int>();
            foreach (Dictionary<string, string> row in Tables.Load("Stats"))
            {
                if (Tables.Int(row, "If_Rank") == 1)
                {
                    statIds.Add(Tables.Int(row, "StatsID"));
                }
            }
            return statIds;
        }

        /// <summary>
        /// A role's amount of a statistic from the counters that its commander window shows: 7 the win
        /// rate in percent of the battles won (1) and lost (2), 0 before any; 13 the kill ratio
        /// (9 + 10) / (11 + 12), 1 while the second is 0; any other the counter of its id.
        /// </summary>
        static long RoleStat(RoleCity city, int statId)
        {
            long fought = Profiles.Data(city, 1) + Profiles.Data(city, 2);
            long lost = Profiles.Data(city, 11) + Profiles.Data(city, 12);
            if (statId == 7)
            {
                return fought == 0 ? 0 : (long)Math.Round(100.0 * Profiles.Data(city, 1) / fought);
            }
            if (statId == 13)
            {
                return lost == 0 ? 1 : (long)Math.Round((double)(Profiles.Data(city, 9) + Profiles.Data(city, 10)) / lost);
            }
            return Profiles.Data(city, statId);
        }

        static bool TryStat(Dictionary<long, Dictionary<int, long>> stats, long owner, int statId, out long value)
        {
            Dictionary<int, long> owned;
            value = 0;
            return stats.TryGetValue(owner, out owned) && owned.TryGetValue(statId, out value);
        }
    }
}
