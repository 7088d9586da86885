// Stand-in for the game's login and game server: each role's mail box (read, rewards, delete, player mail, a mail shared in chat).
using System;
using System.Collections.Generic;
using net_pb;

namespace GameServer
{
    public static class Mail
    {
        /// <summary>
        /// A world.txt mail line: mail role group arg branch_type state from_role minutes_ago rewards
        /// extra title | content. Rewards are type:arg1:arg2 joined by commas (type 7 an item and its
        /// count). Extra, for a battle report (branch 11, 12): A or D (the owner attacked or defended),
        /// then ';' the owner's ships and ';' the enemy's, each troop.sent.lost joined by '+'; for a
        /// wonder mail (83-85): building.x.y joined by '+'.
        /// </summary>
        public static void Load(World world, string[] f, long now)
        {
            long owner = long.Parse(f[1]);
            long fromId = long.Parse(f[6]);
            Role from = world.roles.Find(r => r.role_id == fromId);
            Role to = world.roles.Find(r => r.role_id == owner);
            string[] text = string.Join(" ", f, 10, f.Length - 10).Split('|');
            S2CMaillInfo mail = new S2CMaillInfo
            {
                id = world.nextMailId++,
                group = int.Parse(f[2]),
                arg = long.Parse(f[3]),
                branch_type = int.Parse(f[4]),
                state = int.Parse(f[5]),
                fromer_id = fromId,
                from = from != null ? from.name : string.Empty,
                from_alliance = string.Empty,
                from_avatar = string.Empty,
                to = to != null ? to.name : string.Empty,
                to_id = owner,
                time = now - long.Parse(f[7]) * 60,
                title = text[0].Trim(),
                content = text.Length > 1 ? text[1].Trim() : string.Empty,
                reportType = string.Empty,
                accessory = new PBMailAccessory { rewards = new PBMailRewards() },
            };
            mail.type = mail.group == 11 ? 1 : 0;
            List<PBReward> rewards = new List<PBReward>();
            if (f[8] != "-")
            {
                foreach (string r in f[8].Split(','))
                {
                    string[] p = r.Split(':');
                    rewards.Add(new PBReward { type = int.Parse(p[0]), arg1 = long.Parse(p[1]), arg2 = int.Parse(p[2]) });
                }
            }
            if (mail.branch_type == 11 || mail.branch_type == 12)
            {
                string[] sides = f[9].Split(';');
                S2CTeam mine = new S2CTeam { leader = Leader(world, to, Ships(sides[1])) };
                S2CTeam enemy = new S2CTeam { leader = Leader(world, from, Ships(sides[2])) };
                mine.leader.rewards = new PBRewardList();
                mine.leader.rewards.reward.AddRange(rewards);
                bool attacked = sides[0] == "A";
                mail.accessory.fightMail = new PBFightMail { fightId = -1, attackOrdefen = attacked ? 1 : 0, attacker = attacked ? mine : enemy, defenser = attacked ? enemy : mine };
                mail.reportType = "MailReportBattle";
            }
            else if (mail.branch_type >= 83 && mail.branch_type <= 85)
            {
                mail.accessory.miniWonder = new PBMailMiniWonder();
                if (f[9] != "-")
                {
                    foreach (string p in f[9].Split('+'))
                    {
                        string[] v = p.Split('.');
                        mail.accessory.miniWonder.idPoint.Add(new PBArg3 { arg1 = int.Parse(v[0]), arg2 = int.Parse(v[1]), arg3 = int.Parse(v[2]) });
                    }
                }
                mail.accessory.miniWonder.rewards.AddRange(rewards);
            }
            else
            {
                mail.accessory.rewards.rewards.AddRange(rewards);
            }
            mail.have_reward = rewards.Count > 0 && mail.accessory.fightMail == null && mail.state == 0;
            BoxOf(world, owner).Add(mail);
        }

        /// <summary>
        /// A side of a battle report: the role, at its city's tile (as world.txt's point lines give it),
        /// the carrier that leads one of its formations (its kind and level), its ships.
        /// </summary>
        static S2CFightLeader Leader(World world, Role role, List<PBIntKeyValue[]> ships)
        {
            RoleCity city = null;
            if (role != null)
            {
                world.cities.TryGetValue(role.role_id, out city);
            }
            S2CAirCraftCarrier cv = role == null ? null : world.FleetOf(role.role_id).carriers.Find(a => a.formationId > 0);
            S2CFightLeader leader = new S2CFightLeader
            {
                roleId = role != null ? role.role_id : 0,
                name = role != null ? role.name : string.Empty,
                allanceTag = string.Empty,
                airCraftId = cv != null ? cv.infoId : 1001,
                level = cv != null ? cv.level : 1,
                pirateId = 0,
                point = city != null ? new PBPoint { x = city.point.x, y = city.point.y } : new PBPoint(),
            };
            foreach (PBIntKeyValue[] s in ships)
            {
                leader.total.Add(s[0]);
                leader.lost.Add(s[1]);
            }
            return leader;
        }

        static List<PBIntKeyValue[]> Ships(string list)
        {
            List<PBIntKeyValue[]> ships = new List<PBIntKeyValue[]>();
            foreach (string s in list.Split('+'))
            {
                string[] v = s.Split('.');
                int troop = int.Parse(v[0]);
                ships.Add(new PBIntKeyValue[] { new PBIntKeyValue { key = troop, value = int.Parse(v[1]) }, new PBIntKeyValue { key = troop, value = int.Parse(v[2]) } });
            }
            return ships;
        }

        public static List<S2CMaillInfo> BoxOf(World world, long roleId)
        {
            List<S2CMaillInfo> box;
            if (!world.mailboxes.TryGetValue(roleId, out box))
            {
                box = new List<S2CMaillInfo>();
                world.mailboxes[roleId] = box;
            }
            return box;
        }

        /// <summary>Sent when the role enters the game: its mail groups, then how many mails each holds and how many are unread.</summary>
        public static void Enter(Connection c, Role role)
        {
            S2CTypeMail groups = new S2CTypeMail();
            foreach (S2CGroupMail g in Groups(c.World, role.role_id))
            {
                // The client shows a group's last mail, so the newest goes last.
                g.mails.Reverse();
                groups.groupMails.Add(g);
            }
            c.Send(groups);
            SendCounts(c, new List<long[]>());
        }

        /// <summary>The mails of each group of the box, unread first, then newest first.</summary>
        static List<S2CGroupMail> Groups(World world, long roleId)
        {
            List<S2CGroupMail> groups = new List<S2CGroupMail>();
            foreach (S2CMaillInfo m in BoxOf(world, roleId))
            {
                S2CGroupMail g = groups.Find(x => x.group == m.group && x.arg == m.arg);
                if (g == null)
                {
                    g = new S2CGroupMail { group = m.group, arg = m.arg };
                    groups.Add(g);
                }
                g.mails.Add(m);
            }
            foreach (S2CGroupMail g in groups)
            {
                g.mails.Sort(delegate (S2CMaillInfo a, S2CMaillInfo b) { return a.state != b.state ? a.state.CompareTo(b.state) : b.time.CompareTo(a.time); });
            }
            return groups;
        }

        /// <summary>
        /// The unread mails of each group (a mail is unread while its state is 0 or it holds a
        /// reward), then how many each holds; emptied groups (group, arg) are told 0 unread.
        /// </summary>
        static void SendCounts(Connection c, List<long[]> emptied)
        {
            S2CMailNoReadNum unread = new S2CMailNoReadNum();
            S2CMailGroupNum total = new S2CMailGroupNum();
            foreach (S2CGroupMail g in Groups(c.World, c.role.role_id))
            {
                int n = g.mails.FindAll(m => m.state == 0 || m.have_reward).Count;
                unread.entry.Add(new S2CGroupMailNoReadNum { group = g.group, arg = g.arg, num = n });
                total.entry.Add(new S2CGroupMailNoReadNum { group = g.group, arg = g.arg, num = g.mails.Count });
            }
            foreach (long[] e in emptied)
            {
                unread.entry.Add(new S2CGroupMailNoReadNum { group = (int)e[0], arg = e[1], num = 0 });
            }
            c.Send(unread);
            c.Send(total);
        }

        static S2CMaillInfo Find(Connection c, long mailId)
        {
            return c.role == null ? null : BoxOf(c.World, c.role.role_id).Find(m => m.id == mailId);
        }

        /// <summary>The mails of one group of the box.</summary>
        public static void GroupOpen(Connection c, C2SMailGroupOpen msg)
        {
            if (c.role == null)
            {
                return;
            }
            S2CGroupMail g = Groups(c.World, c.role.role_id).Find(x => x.group == msg.group && x.arg == msg.arg);
            c.Send(g != null ? g : new S2CGroupMail { group = msg.group, arg = msg.arg });
        }

        /// <summary>A mail read: it becomes read unless it still holds a reward; the counts follow.</summary>
        public static void Read(Connection c, C2SMailRead msg)
        {
            S2CMaillInfo mail = Find(c, msg.mail_id);
            if (mail == null)
            {
                return;
            }
            if (!mail.have_reward)
            {
                mail.state = 1;
            }
            c.Send(new S2CMailOpened { mail = mail });
            SendCounts(c, new List<long[]>());
        }

        /// <summary>Every mail of a group read (those holding a reward stay unread).</summary>
        public static void OpenAll(Connection c, C2SMailOpenAll msg)
        {
            if (c.role == null)
            {
                return;
            }
            foreach (S2CMaillInfo m in BoxOf(c.World, c.role.role_id))
            {
                if (m.group == msg.group && m.arg == msg.arg && !m.have_reward)
                {
                    m.state = 1;
                }
            }
            SendCounts(c, new List<long[]>());
        }

        /// <summary>A mail's reward taken: its items go to the bag once; a mail with none (or taken) is answered with nothing given.</summary>
        public static void DeliverReward(Connection c, C2SMailDeliverReward msg)
        {
            S2CMaillInfo mail = Find(c, msg.mail_id);
            if (mail == null)
            {
                return;
            }
            List<PBReward> rewards = !mail.have_reward ? new List<PBReward>() : mail.accessory.miniWonder != null ? mail.accessory.miniWonder.rewards : mail.accessory.rewards.rewards;
            RoleCity city = c.World.CityOf(c.role);
            S2CItemUpdate update = new S2CItemUpdate();
            foreach (PBReward r in rewards)
            {
                if (r.type != 7)
                {
                    continue;
                }
                PBItem item = city.items.Find(i => i.item_id == r.arg1);
                if (item == null)
                {
                    item = new PBItem { item_id = (int)r.arg1 };
                    city.items.Add(item);
                }
                item.num += r.arg2;
                update.items.Add(new PBItem { item_id = item.item_id, num = item.num });
            }
            mail.have_reward = false;
            mail.state = 1;
            c.Send(update);
            c.Send(new S2CMailReward { group = mail.group, arg = mail.arg, mail_id = mail.id });
            SendCounts(c, new List<long[]>());
        }

        /// <summary>Deletes the mails of the box with those ids (one or several); the counts, then the deleted ids, are sent back.</summary>
        public static void Delete(Connection c, C2SMailDeleteOnce msg)
        {
            if (c.role == null)
            {
                return;
            }
            List<S2CMaillInfo> box = BoxOf(c.World, c.role.role_id);
            S2CMailDeleted deleted = new S2CMailDeleted { ids = new PBLongs() };
            List<long[]> emptied = new List<long[]>();
            foreach (long id in msg.ids)
            {
                S2CMaillInfo mail = box.Find(m => m.id == id);
                if (mail != null)
                {
                    box.Remove(mail);
                    deleted.ids.ids.Add(id);
                    if (!box.Exists(m => m.group == mail.group && m.arg == mail.arg))
                    {
                        emptied.Add(new long[] { mail.group, mail.arg });
                    }
                }
            }
            SendCounts(c, emptied);
            c.Send(deleted);
        }

        /// <summary>A mail that a player shared in chat (the sharer's and the mail's ids): the mail, while the sharer keeps it.</summary>
        public static void Shared(Connection c, C2SShareMail msg)
        {
            S2CMaillInfo mail = BoxOf(c.World, msg.role_id).Find(m => m.id == msg.mail_id);
            if (mail != null)
            {
                c.Send(new S2CShareMail { mail = mail });
            }
        }

        /// <summary>
        /// A player mail (type 1) to a role of the player's server: it arrives in that role's box
        /// (group 11 with the sender) and the sender keeps a copy (group 11 with the receiver). An
        /// alliance mail (type 2) arrives in the box of every other member of the player's alliance
        /// (group 12 with the alliance), and the sender keeps a copy there. An empty text, an unknown
        /// role, the player itself and alliance mail from a player in no alliance are refused.
        /// </summary>
        public static void Send(Connection c, C2SMailSend msg)
        {
            World world = c.World;
            string text = msg.content == null ? string.Empty : msg.content.Trim();
            if (c.role == null || text.Length == 0)
            {
                return;
            }
            PBAlliance alliance = msg.type == 2 ? world.allianceState.AllianceOf(world, c.role.role_id) : null;
            List<Role> targets = world.roles.FindAll(r => r.role_id != c.role.role_id && (alliance != null ? alliance.members.Exists(m => m.role_id == r.role_id) : msg.type == 1 && r.role_id == msg.to_role_id && r.server_id == c.role.server_id));
            if (alliance == null && targets.Count == 0)
            {
                return;
            }
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            string to = alliance != null ? alliance.name : targets[0].name;
            long toId = alliance != null ? 0 : targets[0].role_id;
            int group = alliance != null ? 12 : 11;
            S2CMaillInfo kept = PlayerMail(world, c.role, to, toId, text, now, group, alliance != null ? alliance.id : toId, 1);
            BoxOf(world, c.role.role_id).Add(kept);
            c.Send(new S2CMailSent { mail = kept });
            SendCounts(c, new List<long[]>());
            foreach (Role target in targets)
            {
                S2CMaillInfo received = PlayerMail(world, c.role, to, toId, text, now, group, alliance != null ? alliance.id : c.role.role_id, 0);
                BoxOf(world, target.role_id).Add(received);
                Building.OnlineConnection(world, target.role_id)?.Send(received);
            }
        }

        static S2CMaillInfo PlayerMail(World world, Role from, string to, long toId, string text, long now, int group, long arg, int state)
        {
            return new S2CMaillInfo
            {
                id = world.nextMailId++,
                type = 1,
                group = group,
                arg = arg,
                branch_type = 1,
                state = state,
                time = now,
                title = string.Empty,
                content = text,
                from = from.name,
                from_alliance = string.Empty,
                from_avatar = string.Empty,
                fromer_id = from.role_id,
                to = to,
                to_id = toId,
                reportType = string.Empty,
                accessory = new PBMailAccessory { rewards = new PBMailRewards() },
            };
        }

        /// <summary>A mail that the server writes (a battle report) goes into its role's box; the role, when in the game, gets it and the counts at once.</summary>
        public static void Arrive(World world, S2CMaillInfo mail)
        {
            BoxOf(world, mail.to_id).Add(mail);
            Connection c = Building.OnlineConnection(world, mail.to_id);
            if (c != null)
            {
                c.Send(mail);
                SendCounts(c, new List<long[]>());
            }
        }
    }
}
