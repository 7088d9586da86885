// Stand-in for the game's login and game server: another player's profile and hero, computed from the world.
using System.Collections.Generic;
using net_pb;

namespace GameServer
{
    public static class Profiles
    {
        /// <summary>
        /// The asked role's name, head, power and kills (its counters 32 and 9), VIP level, alliance
        /// (the one it is a member of), server, all its counters, and its place in each player ranking that it is in (0 the first).
        /// An unknown role gets an empty answer.
        /// </summary>
        public static void OtherRoleBoosts(Connection c, C2SGetOtherRoleBoosts msg)
        {
            Role role = c.World.roles.Find(r => r.role_id == msg.role_id);
            S2COtherAttbrInfo answer = new S2COtherAttbrInfo { name = string.Empty, avatar = string.Empty, allianceName = string.Empty, allianceTag = string.Empty };
            if (role != null)
            {
                RoleCity city = c.World.CityOf(role);
                answer.name = role.name;
                answer.avatar = city.avatar;
                answer.power = (int)Data(city, 32);
                answer.kills = Data(city, 9);
                answer.vip_level = city.vip_level;
                answer.countryId = role.server_id;
                PBAlliance alliance = c.World.allianceState.AllianceOf(c.World, role.role_id);
                if (alliance != null)
                {
                    answer.allianceInd = alliance.id;
                    answer.allianceName = alliance.name;
                    answer.allianceTag = alliance.tag;
                }
                answer.role_datas.AddRange(city.datas);
                answer.rankings.AddRange(Ranking.Places(c.World, role));
            }
            c.Send(answer);
        }

        /// <summary>The asked role's hero: its name, level, experience and head.</summary>
        public static void OtherRoleHero(Connection c, C2SGetOtherRoleHeroInfo msg)
        {
            Role role = c.World.roles.Find(r => r.role_id == msg.role_id);
            S2CHeroInfo answer = new S2CHeroInfo { name = string.Empty, avatar = string.Empty };
            if (role != null)
            {
                RoleCity city = c.World.CityOf(role);
                answer.name = role.name;
                answer.level = city.hero_level;
                answer.exp = city.hero_exp;
                answer.avatar = city.avatar;
            }
            c.Send(answer);
        }

        /// <summary>The city's counter of the type, 0 when it has none.</summary>
        public static long Data(RoleCity city, int type)
        {
            PBRoleData data = city.datas.Find(d => d.type == type);
            return data != null ? data.data : 0;
        }
    }
}
