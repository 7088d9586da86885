// Stand-in for the game's login and game server: what the world keeps about alliances besides their list (members are in PBAlliance.members).
using System;
using System.Collections.Generic;
using System.IO;
using net_pb;

namespace GameServer
{
    public class AllianceState
    {
        /// <summary>The players waiting for an answer to their application, by alliance id.</summary>
        public Dictionary<long, List<PBPlayerInfo>> applications = new Dictionary<long, List<PBPlayerInfo>>();
        /// <summary>The players that an alliance invited and that have not answered yet, by alliance id.</summary>
        public Dictionary<long, List<long>> invitations = new Dictionary<long, List<long>>();
        /// <summary>Each alliance's board by alliance id, oldest comment first.</summary>
        public Dictionary<long, List<PBAllianceComment>> boards = new Dictionary<long, List<PBAllianceComment>>();
        /// <summary>The gifts that every member of an alliance gets, by alliance id.</summary>
        public Dictionary<long, List<PBAllianceGift>> allianceGifts = new Dictionary<long, List<PBAllianceGift>>();
        /// <summary>Each member's own gift box by role id, copied from the alliance's gifts when first asked for.</summary>
        public Dictionary<long, List<PBAllianceGift>> roleGifts = new Dictionary<long, List<PBAllianceGift>>();
        /// <summary>The members' requests for help with a queue, by alliance id.</summary>
        public Dictionary<long, List<PBAllianceHelpInfo>> helps = new Dictionary<long, List<PBAllianceHelpInfo>>();
        /// <summary>Who helped which request: "helper:owner:queue type:queue index".</summary>
        public HashSet<string> helped = new HashSet<string>();
        /// <summary>The requests for resources at the alliance tower, by alliance id.</summary>
        public Dictionary<long, List<PBAllianceResHelperOpt>> towerRequests = new Dictionary<long, List<PBAllianceResHelperOpt>>();
        /// <summary>Each role's alliance points (what the alliance store sells for), by role id.</summary>
        public Dictionary<long, long> loyalty = new Dictionary<long, long>();
        /// <summary>The alliance points each role gained today, by role id.</summary>
        public Dictionary<long, int> loyaltyToday = new Dictionary<long, int>();

        /// <summary>What the alliance store sells: item id to its price in alliance points.</summary>
        public Dictionary<int, long> store = new Dictionary<int, long>();

        /// <summary>Alliance points that one help gives the helper.</summary>
        public const int HelpLoyalty = 10;

        /// <summary>Reads one of the alliance records of world.txt (see its header); now in unix seconds.</summary>
        public void Load(World world, string[] f, long now)
        {
            switch (f[0])
            {
                case "allymember":
                    PBAlliance alliance = world.alliances.Find(a => a.id == long.Parse(f[1]));
                    long roleId = long.Parse(f[2]);
                    Role role = world.roles.Find(r => r.role_id == roleId);
                    alliance.members.Add(new PBAllianceMember { role_id = roleId, role_name = role.name, rank = int.Parse(f[3]), power = long.Parse(f[4]) });
                    alliance.members_num = alliance.members.Count;
                    break;
                case "allyapply":
                    long applicantId = long.Parse(f[2]);
                    Role applicant = world.roles.Find(r => r.role_id == applicantId);
                    ListOf(applications, long.Parse(f[1])).Add(new PBPlayerInfo
                    {
                        role_id = applicantId,
                        user_id = applicantId,
                        role_name = applicant.name,
                        avatar = string.Empty,
                        power = long.Parse(f[3]),
                        apply_time = now - long.Parse(f[4]),
                    });
                    break;
                case "allycomment":
                    long authorId = long.Parse(f[2]);
                    Role author = world.roles.Find(r => r.role_id == authorId);
                    ListOf(boards, long.Parse(f[1])).Add(new PBAllianceComment
                    {
                        avatar = string.Empty,
                        save_alliance_tag = string.Empty,
                        save_alliance_name = string.Empty,
                        save_role_name = author.name,
                        message = Rest(f, 4),
                        create_time = (int)(now - long.Parse(f[3])),
                    });
                    break;
                case "allygift":
                    PBAllianceGift gift = new PBAllianceGift
                    {
                        index = int.Parse(f[2]),
                        type = int.Parse(f[3]),
                        level = int.Parse(f[4]),
                        got_item_id = int.Parse(f[5]),
                        num = int.Parse(f[6]),
                        source = int.Parse(f[7]),
                        state = 0,
                        expire_time = now + long.Parse(f[8]),
                    };
                    for (int i = 9; i < f.Length; i++)
                    {
                        gift.source_args.Add(f[i]);
                    }
                    ListOf(allianceGifts, long.Parse(f[1])).Add(gift);
                    break;
                case "allyhelp":
                    ListOf(helps, long.Parse(f[1])).Add(new PBAllianceHelpInfo
                    {
                        role_id = long.Parse(f[2]),
                        user_id = long.Parse(f[2]),
                        queue_type = int.Parse(f[3]),
                        queue_index = int.Parse(f[4]),
                        info = f[5],
                        cur_help = int.Parse(f[6]),
                        help_max = int.Parse(f[7]),
                        end_time = now + long.Parse(f[8]),
                    });
                    break;
                case "allytower":
                    PBAlliance towerOwner = world.alliances.Find(a => a.id == long.Parse(f[1]));
                    towerOwner.towerPoint = new PBPoint { x = int.Parse(f[2]), y = int.Parse(f[3]) };
                    break;
                case "allytowerres":
                    PBAllianceResHelperOpt request = new PBAllianceResHelperOpt
                    {
                        roleId = long.Parse(f[2]),
                        state = (int)PBAllianceResHelperOptState.PBAR_DOING,
                        endTime = now + long.Parse(f[3]),
                    };
                    for (int i = 4; i < f.Length; i++)
                    {
                        request.helpedRoles.Add(long.Parse(f[i]));
                    }
                    ListOf(towerRequests, long.Parse(f[1])).Add(request);
                    break;
                case "allyintro":
                    world.alliances.Find(a => a.id == long.Parse(f[1])).introduction = Rest(f, 2);
                    break;
                case "allystore":
                    store[int.Parse(f[1])] = long.Parse(f[2]);
                    break;
                case "loyalty":
                    loyalty[long.Parse(f[1])] = long.Parse(f[2]);
                    break;
                default:
                    throw new InvalidDataException("unknown alliance record '" + f[0] + "'");
            }
        }

        public static List<T> ListOf<T>(Dictionary<long, List<T>> lists, long key)
        {
            List<T> list;
            if (!lists.TryGetValue(key, out list))
            {
                list = new List<T>();
                lists[key] = list;
            }
            return list;
        }

        static string Rest(string[] f, int from)
        {
            return string.Join(" ", f, from, f.Length - from);
        }

        /// <summary>The alliance that the role is a member of, or null.</summary>
        public PBAlliance AllianceOf(World world, long roleId)
        {
            return world.alliances.Find(a => a.members.Exists(m => m.role_id == roleId));
        }

        public long LoyaltyOf(long roleId)
        {
            long points;
            return loyalty.TryGetValue(roleId, out points) ? points : 0;
        }

        /// <summary>The role's own gift box: the alliance's gifts, copied the first time.</summary>
        public List<PBAllianceGift> GiftsOf(long roleId, long allianceId)
        {
            List<PBAllianceGift> gifts;
            if (!roleGifts.TryGetValue(roleId, out gifts))
            {
                gifts = new List<PBAllianceGift>();
                foreach (PBAllianceGift g in ListOf(allianceGifts, allianceId))
                {
                    PBAllianceGift copy = new PBAllianceGift { index = g.index, type = g.type, level = g.level, got_item_id = g.got_item_id, num = g.num, source = g.source, state = g.state, expire_time = g.expire_time };
                    copy.source_args.AddRange(g.source_args);
                    gifts.Add(copy);
                }
                roleGifts[roleId] = gifts;
            }
            return gifts;
        }

        /// <summary>The alliance's help requests that have not ended and that the role has not helped yet (its own included).</summary>
        public List<PBAllianceHelpInfo> HelpsFor(long roleId, long allianceId, long now)
        {
            List<PBAllianceHelpInfo> list = new List<PBAllianceHelpInfo>();
            foreach (PBAllianceHelpInfo h in ListOf(helps, allianceId))
            {
                if (h.end_time > now && h.cur_help < h.help_max && !helped.Contains(HelpKey(roleId, h)))
                {
                    list.Add(h);
                }
            }
            return list;
        }

        public static string HelpKey(long helper, PBAllianceHelpInfo h)
        {
            return helper + ":" + h.role_id + ":" + h.queue_type + ":" + h.queue_index;
        }

        /// <summary>
        /// The player's alliance as its member sees it: the alliance's fields and members, the member's
        /// gifts and the helps it can give, and the counts of applicants and comments.
        /// </summary>
        public PBAlliance ViewFor(PBAlliance a, long roleId, long now)
        {
            PBAlliance view = new PBAlliance
            {
                id = a.id,
                name = a.name,
                tag = a.tag,
                symbol = a.symbol,
                country_id = a.country_id,
                gift_level = a.gift_level,
                introduction = a.introduction,
                kills = a.kills,
                power = a.power,
                recruit_state = a.recruit_state,
                role_id = a.role_id,
                role_name = a.role_name,
                members_num = a.members.Count,
                apply_list_count = ListOf(applications, a.id).Count,
                total_comment_count = ListOf(boards, a.id).Count,
                towerPoint = a.towerPoint,
            };
            view.members.AddRange(a.members);
            view.gifts.AddRange(GiftsOf(roleId, a.id));
            view.helps.AddRange(HelpsFor(roleId, a.id, now));
            return view;
        }
    }
}
