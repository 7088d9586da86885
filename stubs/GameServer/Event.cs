// Stand-in for the game's login and game server: the days since the server opened, the events window's points, targets, ranking and history.
using System;
using System.Collections.Generic;
using net_pb;

namespace GameServer
{
    public static class Event
    {
        const int AllianceKind = 3;

        /// <summary>Sent on entering the game: the days since the role's server opened.</summary>
        public static void Enter(Connection c, Role role)
        {
            long opened;
            if (c.World.serverOpened.TryGetValue(role.server_id, out opened))
            {
                c.Send(new S2CGameStartDays { days = (int)((DateTimeOffset.UtcNow.ToUnixTimeSeconds() - opened) / 86400) });
            }
        }

        /// <summary>
        /// The role's points in the event of the kind that runs now, its alliance's points in the running
        /// alliance event (none while no such event runs), then the kind's targets.
        /// </summary>
        public static void Info(Connection c, C2SEventInfo msg)
        {
            if (c.role == null)
            {
                return;
            }
            World world = c.World;
            PBAlliance alliance = world.allianceState.AllianceOf(world, c.role.role_id);
            c.Send(new S2CEventInfo
            {
                user_point = Points(world, Running(world, msg.type), c.role.role_id),
                alliance_point = alliance != null ? Points(world, Running(world, AllianceKind), alliance.id) : 0,
            });
            S2CEventRewards rewards = new S2CEventRewards();
            List<PBEventTarget> targets;
            if (world.eventTargets.TryGetValue(msg.type, out targets))
            {
                rewards.rewards.AddRange(targets);
            }
            c.Send(rewards);
        }

        /// <summary>The event's ranking on the role's server: everyone with points in it, most first.</summary>
        public static void Rank(Connection c, C2SEventRank msg)
        {
            S2CEventRanking answer = new S2CEventRanking();
            WorldEvent ev = c.World.events.Find(e => e.id == msg.event_id);
            if (c.role != null && ev != null)
            {
                Dictionary<long, long> points;
                if (c.World.eventPoints.TryGetValue(ev.id, out points))
                {
                    foreach (KeyValuePair<long, long> p in points)
                    {
                        PBRanker ranker = Ranker(c.World, c.role.server_id, ev.kind, p.Key, p.Value);
                        if (ranker != null)
                        {
                            answer.ranking.Add(ranker);
                        }
                    }
                }
                answer.ranking.Sort(delegate (PBRanker x, PBRanker y) { return y.value.CompareTo(x.value); });
            }
            c.Send(answer);
        }

        /// <summary>The past events of the kind with their final rankings (those of the role's server), newest first.</summary>
        public static void Records(Connection c, C2SEventRecord msg)
        {
            S2CEventRecords answer = new S2CEventRecords { activityType = msg.type };
            foreach (WorldEventRecord record in c.World.eventRecords)
            {
                if (record.kind != msg.type || c.role == null)
                {
                    continue;
                }
                S2CEventRecord past = new S2CEventRecord { activity_type = record.kind, event_type = record.eventType, event_time = record.time };
                foreach (KeyValuePair<long, long> place in record.ranking)
                {
                    PBRanker ranker = Ranker(c.World, c.role.server_id, record.kind, place.Key, place.Value);
                    if (ranker != null)
                    {
                        past.ranking.Add(ranker);
                    }
                }
                answer.record.Add(past);
            }
            c.Send(answer);
        }

        /// <summary>The event of the kind that runs at this hour of the server's day (UTC); null when none does.</summary>
        static WorldEvent Running(World world, int kind)
        {
            int hour = DateTime.UtcNow.Hour;
            return world.events.Find(e => e.kind == kind && hour >= e.startHour && hour < e.overHour);
        }

        static long Points(World world, WorldEvent ev, long owner)
        {
            Dictionary<long, long> points;
            long value;
            return ev != null && world.eventPoints.TryGetValue(ev.id, out points) && points.TryGetValue(owner, out value) ? value : 0;
        }

        /// <summary>A ranking row of a role (an alliance for the alliance kind) of the server; null for one of another server.</summary>
        static PBRanker Ranker(World world, int serverId, int kind, long owner, long value)
        {
            if (kind == AllianceKind)
            {
                PBAlliance alliance = world.alliances.Find(a => a.id == owner && a.country_id == serverId);
                if (alliance == null)
                {
                    return null;
                }
                return new PBRanker { allianceId = alliance.id, aliance_tag = alliance.tag, aliance_name = alliance.name, aliance_icon = alliance.symbol, role_id = alliance.role_id, role_name = alliance.role_name, value = value };
            }
            Role role = world.roles.Find(r => r.role_id == owner && r.server_id == serverId);
            if (role == null)
            {
                return null;
            }
            PBAlliance own = world.allianceState.AllianceOf(world, role.role_id);
            return new PBRanker
            {
                role_id = role.role_id,
                role_name = role.name,
                avatar = string.Empty,
                aliance_tag = own != null ? own.tag : string.Empty,
                aliance_name = own != null ? own.name : string.Empty,
                allianceId = own != null ? own.id : 0,
                aliance_icon = own != null ? own.symbol : string.Empty,
                value = value,
            };
        }
    }
}
