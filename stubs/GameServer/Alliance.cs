// Stand-in for the game's login and game server: the alliances, the player's own alliance and what its members do in it.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using net_pb;

namespace GameServer
{
    public static class Alliance
    {
        /// <summary>Text ids of the refusals.</summary>
        public const int ErrorInAlliance = 1500;     // already in an alliance
        public const int ErrorNoAlliance = 1501;     // no such alliance / not in one
        public const int ErrorEmptyComment = 1502;   // an empty comment
        public const int ErrorLoyalty = 1503;        // not enough alliance points
        public const int ErrorNotSold = 1504;        // the store does not sell it
        public const int ErrorName = -120000;        // a name or tag that its pattern refuses
        public const int ErrorRefused = -11126;      // a member's operation that the ranks do not allow

        const int RankMember = 1;
        const int RankOfficer = 4;
        const int RankLeader = 5;
        const int MoveTower = 3;    // NetClientOpType.ALLIANCE_MOVE_TOWER
        const int BuildTower = 14;  // NetClientOpType.ALLIANCE_BUILD_TOWER
        const int MoveLimit = 18;   // the AllianceLimit row of moving an alliance building: who may, and its gold

        static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>Sent when a role enters the game: its alliance (id 0 when it is in none).</summary>
        public static void Enter(Connection c, Role role)
        {
            SendOwn(c, c.World.allianceState.AllianceOf(c.World, role.role_id));
        }

        /// <summary>The player's alliance as the player sees it, or none (alliance id 0).</summary>
        static void SendOwn(Connection c, PBAlliance own)
        {
            S2CAllianceInfo info = new S2CAllianceInfo();
            info.alliance = own == null ? new PBAlliance() : c.World.allianceState.ViewFor(own, c.role.role_id, Now());
            c.Send(info);
        }

        static PBAlliance Own(Connection c)
        {
            return c.role == null ? null : c.World.allianceState.AllianceOf(c.World, c.role.role_id);
        }

        static PBAllianceMember MemberOf(PBAlliance a, long roleId)
        {
            return a.members.Find(m => m.role_id == roleId);
        }

        /// <summary>A part of the player's alliance: 1 members, 2 the player's gifts, 3 the helps the player can give, 4 tower requests.</summary>
        public static void PartList(Connection c, C2SGetAlliacnePartList msg)
        {
            S2CAlliancePart part = new S2CAlliancePart { part = msg.part };
            PBAlliance own = Own(c);
            if (own != null)
            {
                AllianceState state = c.World.allianceState;
                switch (msg.part)
                {
                    case 1:
                        part.members.AddRange(own.members);
                        break;
                    case 2:
                        part.gifts.AddRange(state.GiftsOf(c.role.role_id, own.id));
                        break;
                    case 3:
                        part.helps.AddRange(state.HelpsFor(c.role.role_id, own.id, Now()));
                        break;
                    case 4:
                        part.tower_res.AddRange(AllianceState.ListOf(state.towerRequests, own.id));
                        break;
                }
            }
            c.Send(part);
        }

        /// <summary>The alliances that the player can join: every alliance of the role's server.</summary>
        public static void List(Connection c, C2SAllianceList msg)
        {
            S2CAllianceList answer = new S2CAllianceList();
            if (c.role != null)
            {
                answer.alliances.AddRange(c.World.AlliancesOf(c.role.server_id));
            }
            c.Send(answer);
        }

        /// <summary>A search: the alliances of the role's server whose name holds the text or whose tag is it, any case.</summary>
        public static void Search(Connection c, C2SAllianceCancel msg)
        {
            S2CAllianceList answer = new S2CAllianceList();
            string text = msg.name == null ? string.Empty : msg.name.Trim();
            if (c.role != null && text.Length > 0)
            {
                foreach (PBAlliance a in c.World.AlliancesOf(c.role.server_id))
                {
                    if (a.name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0 || string.Equals(a.tag, text, StringComparison.OrdinalIgnoreCase))
                    {
                        answer.alliances.Add(a);
                    }
                }
            }
            c.Send(answer);
        }

        /// <summary>The alliances that the player applied to and that have not answered yet (type 1).</summary>
        public static void MyApplyList(Connection c, C2SAllianceGetMyApplyList msg)
        {
            S2CAllianceMyApplyList answer = new S2CAllianceMyApplyList { type = 1 };
            if (c.role != null)
            {
                foreach (KeyValuePair<long, List<PBPlayerInfo>> applied in c.World.allianceState.applications)
                {
                    PBAlliance a = c.World.alliances.Find(x => x.id == applied.Key);
                    if (a != null && applied.Value.Exists(p => p.role_id == c.role.role_id))
                    {
                        answer.alliances.Add(a);
                    }
                }
            }
            c.Send(answer);
        }

        /// <summary>
        /// A player outside an alliance on one of the alliances of its Applications page: a sent
        /// application (OPT_CHECKAPPLY) is withdrawn, and the answer is the applications left; an
        /// invitation (OPT_DENYINVITE) is taken (arg "1": the player joins) or refused, and the
        /// answer is the invitations left.
        /// </summary>
        public static void NoPlayerOpt(Connection c, C2SAllianceNoPlayerOpt msg)
        {
            if (msg.opt_type != (int)PBAllianceNoPlayerOptType.OPT_CHECKAPPLY)
            {
                PBAlliance a = c.World.alliances.Find(x => x.id == msg.alliance_id);
                if (c.role != null && AllianceState.ListOf(c.World.allianceState.invitations, msg.alliance_id).Remove(c.role.role_id) && msg.arg == "1" && a != null)
                {
                    AddMember(c.World, a, c.role.role_id, c.role.name, PowerOf(c.World, c.role));
                    SendOwn(c, a);
                }
                InvitedMyApplyList(c, null);
                return;
            }
            if (c.role != null)
            {
                AllianceState.ListOf(c.World.allianceState.applications, msg.alliance_id).RemoveAll(p => p.role_id == c.role.role_id);
            }
            MyApplyList(c, null);
        }

        /// <summary>The alliances that invited the player (type 2).</summary>
        public static void InvitedMyApplyList(Connection c, C2SAllianceGetInvitedMyApplyList msg)
        {
            S2CAllianceMyApplyList answer = new S2CAllianceMyApplyList { type = 2 };
            if (c.role != null)
            {
                foreach (KeyValuePair<long, List<long>> invited in c.World.allianceState.invitations)
                {
                    PBAlliance a = c.World.alliances.Find(x => x.id == invited.Key);
                    if (a != null && invited.Value.Contains(c.role.role_id))
                    {
                        answer.alliances.Add(a);
                    }
                }
            }
            c.Send(answer);
        }

        /// <summary>
        /// Joining: an alliance open to anyone (recruit_state 0) takes the player at once as its lowest
        /// rank; one that recruits by application keeps the player's application for its officers.
        /// </summary>
        public static void Join(Connection c, C2SAllianceJoin msg)
        {
            World world = c.World;
            PBAlliance a = world.alliances.Find(x => x.id == msg.alliance_id && c.role != null && x.country_id == c.role.server_id);
            if (a == null)
            {
                c.Send(new S2CAllianceJoin { result = ErrorNoAlliance, alliance_id = msg.alliance_id });
                return;
            }
            if (Own(c) != null)
            {
                c.Send(new S2CAllianceJoin { result = ErrorInAlliance, alliance_id = msg.alliance_id });
                return;
            }
            long power = PowerOf(world, c.role);
            if (a.recruit_state == 0)
            {
                AddMember(world, a, c.role.role_id, c.role.name, power);
                c.Send(new S2CAllianceJoin { result = 0, alliance_id = a.id, applied = 0 });
                SendOwn(c, a);
                return;
            }
            List<PBPlayerInfo> waiting = AllianceState.ListOf(world.allianceState.applications, a.id);
            if (!waiting.Exists(p => p.role_id == c.role.role_id))
            {
                waiting.Add(new PBPlayerInfo { role_id = c.role.role_id, user_id = c.role.role_id, role_name = c.role.name, avatar = string.Empty, power = power, apply_time = Now() });
            }
            c.Send(new S2CAllianceJoin { result = 0, alliance_id = a.id, applied = 1 });
        }

        /// <summary>
        /// A new alliance of the role's server with the player as its leader and only member, open to
        /// anyone. A name or tag that does not match its GameConfig pattern (7 the name, 8 the tag) is
        /// refused as the search refuses it (-120000), and so is a player already in an alliance.
        /// </summary>
        public static void Create(Connection c, C2SCreatAlliance msg)
        {
            World world = c.World;
            if (Own(c) != null)
            {
                c.Send(new S2CAllianceJoin { result = ErrorInAlliance });
                return;
            }
            string name = msg.name == null ? string.Empty : msg.name;
            string tag = msg.tag == null ? string.Empty : msg.tag;
            if (!Regex.IsMatch(name, Tables.Row("GameConfig", 7)["Arg1"]) || !Regex.IsMatch(tag, Tables.Row("GameConfig", 8)["Arg1"]))
            {
                c.Send(new S2CAllianceJoin { result = ErrorName });
                return;
            }
            long id = 1;
            foreach (PBAlliance other in world.alliances)
            {
                id = Math.Max(id, other.id + 1);
            }
            PBAlliance a = new PBAlliance
            {
                id = id,
                country_id = c.role.server_id,
                name = name,
                tag = tag,
                symbol = msg.symbol,
                role_id = c.role.role_id,
                role_name = c.role.name,
                gift_level = 1,
                introduction = string.Empty,
            };
            world.alliances.Add(a);
            AddMember(world, a, c.role.role_id, c.role.name, PowerOf(world, c.role));
            a.members[0].rank = RankLeader;
            c.Send(new S2CAllianceJoin { result = 0, alliance_id = a.id });
            SendOwn(c, a);
        }

        /// <summary>The role's total power (counter 32 of its city).</summary>
        static long PowerOf(World world, Role role)
        {
            PBRoleData power = world.CityOf(role).datas.Find(d => d.type == 32);
            return power == null ? 0 : power.data;
        }

        /// <summary>A new member of the lowest rank; its applications to other alliances and its invitations are dropped.</summary>
        static void AddMember(World world, PBAlliance a, long roleId, string name, long power)
        {
            a.members.Add(new PBAllianceMember { role_id = roleId, role_name = name, rank = RankMember, power = power });
            a.members_num = a.members.Count;
            a.power += power;
            foreach (List<PBPlayerInfo> waiting in world.allianceState.applications.Values)
            {
                waiting.RemoveAll(p => p.role_id == roleId);
            }
            foreach (List<long> invited in world.allianceState.invitations.Values)
            {
                invited.Remove(roleId);
            }
        }

        static void RemoveMember(PBAlliance a, PBAllianceMember m)
        {
            a.members.Remove(m);
            a.members_num = a.members.Count;
            a.power -= m.power;
        }

        /// <summary>Another alliance's details.</summary>
        public static void ShowOtherInfo(Connection c, C2SAllianceShowOtherInfo msg)
        {
            c.Send(new S2COtherAlliance { alliance = c.World.alliances.Find(a => a.id == msg.alliance_id) });
        }

        /// <summary>Another alliance's members and its leader.</summary>
        public static void OtherMemberInfo(Connection c, C2SAllianceOtherMemberInfo msg)
        {
            S2CAllianceMemberList answer = new S2CAllianceMemberList();
            PBAlliance a = c.World.alliances.Find(x => x.id == msg.alliance_id);
            if (a != null)
            {
                answer.allianceMemberList.AddRange(a.members);
                answer.alliance_role_id = a.role_id;
                answer.alliance_role_name = a.role_name;
            }
            c.Send(answer);
        }

        /// <summary>The players who applied to the player's alliance.</summary>
        public static void ApplyList(Connection c, C2SAllianceGetApplyList msg)
        {
            S2CAllianceApplyList answer = new S2CAllianceApplyList();
            PBAlliance own = Own(c);
            if (own != null)
            {
                answer.players.AddRange(AllianceState.ListOf(c.World.allianceState.applications, own.id));
            }
            c.Send(answer);
        }

        /// <summary>
        /// What a member does in the alliance. Members from rank 3 invite players outside any alliance;
        /// officers (rank 4) and the leader answer applications, change ranks below their own within
        /// ranks 1 to 4, remove members below them and open or close recruiting; the leader hands over
        /// the lead and dismisses an alliance that has no other member; any other member leaves;
        /// officers and the leader place the alliance's tower on a free tile, or move it there for
        /// the gold of AllianceLimit row 18. A
        /// refused operation is answered with ErrorRefused, and the alliance is sent again.
        /// </summary>
        public static void Operate(Connection c, C2SAllianceOperate msg)
        {
            World world = c.World;
            PBAlliance own = Own(c);
            if (own == null)
            {
                SendOwn(c, null);
                return;
            }
            PBAllianceMember self = MemberOf(own, c.role.role_id);
            PBAllianceMember target = MemberOf(own, msg.target_id);
            List<PBPlayerInfo> waiting = AllianceState.ListOf(world.allianceState.applications, own.id);
            PBPlayerInfo applicant = waiting.Find(p => p.role_id == msg.target_id);
            bool officer = self.rank >= RankOfficer;
            bool done = true;
            switch ((PBAllianceOptType)msg.opt_type)
            {
                case PBAllianceOptType.ALLIANCE_OPT_INVITE:
                    List<long> invited = AllianceState.ListOf(world.allianceState.invitations, own.id);
                    done = self.rank >= 3 && world.roles.Exists(r => r.role_id == msg.target_id) && world.allianceState.AllianceOf(world, msg.target_id) == null;
                    if (done && !invited.Contains(msg.target_id))
                    {
                        invited.Add(msg.target_id);
                    }
                    break;
                case PBAllianceOptType.ALLIANCEOPT_ACCEPT:
                    done = officer && applicant != null;
                    if (done)
                    {
                        waiting.Remove(applicant);
                        AddMember(world, own, applicant.role_id, applicant.role_name, applicant.power);
                    }
                    break;
                case PBAllianceOptType.ALLIANCEOPT_REJECT:
                    done = officer && applicant != null;
                    if (done)
                    {
                        waiting.Remove(applicant);
                    }
                    break;
                case PBAllianceOptType.ALLIANCE_OPT_UP_RANK:
                    done = officer && target != null && target.rank + 1 < self.rank && target.rank + 1 <= RankOfficer;
                    if (done)
                    {
                        target.rank++;
                    }
                    break;
                case PBAllianceOptType.ALLIANCE_OPT_DOWN_RANK:
                    done = officer && target != null && target.rank < self.rank && target.rank > RankMember;
                    if (done)
                    {
                        target.rank--;
                    }
                    break;
                case PBAllianceOptType.ALLIANCE_OPT_KICK:
                    done = officer && target != null && target.rank < self.rank;
                    if (done)
                    {
                        RemoveMember(own, target);
                    }
                    break;
                case PBAllianceOptType.ALLIANCE_OPT_TRANSFER:
                    done = self.rank == RankLeader && target != null && target != self;
                    if (done)
                    {
                        target.rank = RankLeader;
                        self.rank = RankOfficer;
                        own.role_id = target.role_id;
                        own.role_name = target.role_name;
                    }
                    break;
                case PBAllianceOptType.ALLIANCE_OPT_CHANGE_RECRUIT:
                    done = officer;
                    if (done)
                    {
                        own.recruit_state = own.recruit_state == 0 ? 1 : 0;
                    }
                    break;
                case PBAllianceOptType.ALLIANCE_OPT_DISMISS:
                    done = self.rank == RankLeader && own.members.Count == 1;
                    if (done)
                    {
                        world.alliances.Remove(own);
                        world.allianceState.applications.Remove(own.id);
                        world.allianceState.invitations.Remove(own.id);
                        c.Send(new S2CAllianceOperate { opt_type = msg.opt_type, be_opt_role_id = own.id });
                        SendOwn(c, null);
                        return;
                    }
                    break;
                case PBAllianceOptType.ALLIANCE_OPT_LEAVE:
                    done = self.rank != RankLeader;
                    if (done)
                    {
                        RemoveMember(own, self);
                        c.Send(new S2CAllianceOperate { opt_type = msg.opt_type, be_opt_role_id = c.role.role_id });
                        SendOwn(c, null);
                        return;
                    }
                    break;
                case PBAllianceOptType.ALLIANCE_OPT_EXTRACT_GIFT:
                    ExtractGift(c, own, (int)msg.target_id, msg.arg1);
                    return;
                case (PBAllianceOptType)BuildTower:
                case (PBAllianceOptType)MoveTower:
                    RoleCity city = world.CityOf(c.role);
                    int cost = msg.opt_type == MoveTower ? Tables.Int(Tables.Row("AllianceLimit", MoveLimit), "Cost") : 0;
                    done = self.rank >= RankOfficer && msg.point != null && world.map.At(world, c.role.server_id, msg.point.x, msg.point.y) == null;
                    if (done && city.gold < cost)
                    {
                        c.Send(new S2CError { text_id = Items.GoldNotEnough });
                        return;
                    }
                    if (done)
                    {
                        city.gold -= cost;
                        PBPoint before = own.towerPoint;
                        own.towerPoint = new PBPoint { x = msg.point.x, y = msg.point.y };
                        c.Send(City.RoleInfo(world, c.role));
                        if (before != null)
                        {
                            c.Send(new S2CLandResChange { rss = new PBRss { point = before } });
                        }
                        c.Send(new S2CLandResChange { rss = world.map.At(world, c.role.server_id, msg.point.x, msg.point.y) });
                    }
                    break;
                default:
                    done = false;
                    break;
            }
            if (done)
            {
                c.Send(new S2CAllianceOperate { opt_type = msg.opt_type, be_opt_role_id = msg.target_id });
            }
            else
            {
                c.Send(new S2CError { text_id = ErrorRefused });
            }
            SendOwn(c, own);
            if (done && (msg.opt_type == (int)PBAllianceOptType.ALLIANCEOPT_ACCEPT || msg.opt_type == (int)PBAllianceOptType.ALLIANCEOPT_REJECT))
            {
                ApplyList(c, null);
            }
        }

        /// <summary>A gift of the player's box: arg "1" opens it (its item goes to the bag), "2" clears it away.</summary>
        static void ExtractGift(Connection c, PBAlliance own, int index, string arg)
        {
            List<PBAllianceGift> gifts = c.World.allianceState.GiftsOf(c.role.role_id, own.id);
            PBAllianceGift gift = gifts.Find(g => g.index == index);
            if (gift != null && arg == "1" && gift.state == 0 && gift.expire_time >= Now())
            {
                gift.state = 1;
                PBItem item = AddItem(c.World.CityOf(c.role), gift.got_item_id, gift.num);
                S2CItemUpdate update = new S2CItemUpdate();
                update.items.Add(item);
                c.Send(update);
            }
            else if (gift != null && arg == "2" && (gift.state != 0 || gift.expire_time < Now()))
            {
                gifts.Remove(gift);
            }
            S2CAlliancePart part = new S2CAlliancePart { part = 2 };
            part.gifts.AddRange(gifts);
            c.Send(part);
        }

        static PBItem AddItem(RoleCity city, int itemId, int num)
        {
            PBItem item = city.items.Find(i => i.item_id == itemId);
            if (item == null)
            {
                item = new PBItem { item_id = itemId, num = 0 };
                city.items.Add(item);
            }
            item.num += num;
            return item;
        }

        /// <summary>A page of an alliance's board, newest first (CommentOnceCount comments a page).</summary>
        public static void CommentList(Connection c, C2SAllianceGetCommentList msg)
        {
            SendBoard(c, msg.alliance_id, msg.page);
        }

        const int CommentsPerPage = 10;

        static void SendBoard(Connection c, long allianceId, int page)
        {
            List<PBAllianceComment> board = AllianceState.ListOf(c.World.allianceState.boards, allianceId);
            S2CAllianceCommentList answer = new S2CAllianceCommentList { alliance_id = allianceId, total = board.Count };
            int first = (Math.Max(page, 1) - 1) * CommentsPerPage;
            for (int i = board.Count - 1 - first; i >= 0 && i > board.Count - 1 - first - CommentsPerPage; i--)
            {
                answer.comments.Add(board[i]);
            }
            c.Send(answer);
        }

        /// <summary>A comment on an alliance's board by the player; an empty one is refused. The board's first page follows.</summary>
        public static void PostComment(Connection c, C2SAlliancePostComment msg)
        {
            long allianceId;
            if (c.role == null || !long.TryParse(msg.alliance_id, out allianceId) || !c.World.alliances.Exists(a => a.id == allianceId))
            {
                c.Send(new S2CAlliancePostComment { result = ErrorNoAlliance });
                return;
            }
            string text = msg.message == null ? string.Empty : msg.message.Trim();
            if (text.Length == 0)
            {
                c.Send(new S2CAlliancePostComment { result = ErrorEmptyComment });
                return;
            }
            PBAllianceComment comment = new PBAllianceComment
            {
                avatar = string.Empty,
                save_alliance_tag = string.Empty,
                save_alliance_name = string.Empty,
                save_role_name = c.role.name,
                message = text,
                create_time = (int)Now(),
            };
            AllianceState.ListOf(c.World.allianceState.boards, allianceId).Add(comment);
            c.Send(new S2CAlliancePostComment { result = 0, comment = comment });
            SendBoard(c, allianceId, 1);
        }

        /// <summary>Buys an item of the alliance store with the player's alliance points; too few points are refused.</summary>
        public static void BuyItem(Connection c, C2SAllianceBuyItem msg)
        {
            AllianceState state = c.World.allianceState;
            long price;
            if (c.role == null || Own(c) == null || !state.store.TryGetValue(msg.item_id, out price))
            {
                c.Send(new S2CAllianceBuyItem { result = ErrorNotSold, item_id = msg.item_id });
                return;
            }
            long points = state.LoyaltyOf(c.role.role_id);
            if (points < price)
            {
                c.Send(new S2CAllianceBuyItem { result = ErrorLoyalty, item_id = msg.item_id, loyalty = points });
                return;
            }
            state.loyalty[c.role.role_id] = points - price;
            PBItem item = AddItem(c.World.CityOf(c.role), msg.item_id, 1);
            S2CItemUpdate update = new S2CItemUpdate();
            update.items.Add(item);
            c.Send(update);
            c.Send(new S2CAllianceBuyItem { result = 0, item_id = msg.item_id, loyalty = points - price });
        }

        /// <summary>
        /// Helps one request of another member (all 0) or every request the player can help (all 1):
        /// each help adds one to the request and gives the helper alliance points.
        /// </summary>
        public static void HelpTime(Connection c, C2SAllianceHelpTime msg)
        {
            PBAlliance own = Own(c);
            AllianceState state = c.World.allianceState;
            if (own != null)
            {
                foreach (PBAllianceHelpInfo h in state.HelpsFor(c.role.role_id, own.id, Now()))
                {
                    bool chosen = msg.all == 1 || (h.role_id == msg.role_id && h.queue_type == msg.queue_type && h.queue_index == msg.index);
                    if (chosen && h.role_id != c.role.role_id)
                    {
                        h.cur_help++;
                        state.helped.Add(AllianceState.HelpKey(c.role.role_id, h));
                        state.loyalty[c.role.role_id] = state.LoyaltyOf(c.role.role_id) + AllianceState.HelpLoyalty;
                        int today;
                        state.loyaltyToday.TryGetValue(c.role.role_id, out today);
                        state.loyaltyToday[c.role.role_id] = today + AllianceState.HelpLoyalty;
                    }
                }
            }
            S2CAllianceHelpTime answer = new S2CAllianceHelpTime();
            if (c.role != null)
            {
                if (own != null)
                {
                    answer.helps.AddRange(state.HelpsFor(c.role.role_id, own.id, Now()));
                }
                answer.loyalty = state.LoyaltyOf(c.role.role_id);
                int gained;
                state.loyaltyToday.TryGetValue(c.role.role_id, out gained);
                answer.day_loyalty = gained;
            }
            c.Send(answer);
        }

        /// <summary>An alliance's statistics, and its place among its server's alliances in each (0 the first).</summary>
        public static void StatInfo(Connection c, C2SAllianceStatInfo msg)
        {
            World world = c.World;
            S2CAllianceStat answer = new S2CAllianceStat { alliance_id = msg.alliance_id };
            Dictionary<int, long> stats;
            if (world.allianceStats.TryGetValue(msg.alliance_id, out stats))
            {
                foreach (KeyValuePair<int, long> stat in stats)
                {
                    answer.stats.Add(new PBIntLongKeyValue { key = stat.Key, value = stat.Value });
                    int place = 0;
                    foreach (PBAlliance other in world.AlliancesOf(msg.country_id))
                    {
                        Dictionary<int, long> theirs;
                        long value;
                        if (other.id != msg.alliance_id && world.allianceStats.TryGetValue(other.id, out theirs) && theirs.TryGetValue(stat.Key, out value) && value > stat.Value)
                        {
                            place++;
                        }
                    }
                    answer.rankings.Add(new PBIntKeyValue { key = stat.Key, value = place });
                }
            }
            c.Send(answer);
        }
    }
}
