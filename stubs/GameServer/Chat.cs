// Stand-in for the game's login and game server: chat in the kingdom, the alliance, chat rooms and between two players, mail shared in chat, friends and the block list.
using System;
using System.Collections.Generic;
using net_pb;

namespace GameServer
{
    public static class Chat
    {
        /// <summary>
        /// Sent when the role enters the game, after its city: its friends (online when connected now;
        /// the role itself is on its own list, online), the players it blocked, the friend invitations
        /// waiting for its answer, and the chat rooms it is in.
        /// </summary>
        public static void Enter(Connection c, Role role)
        {
            World world = c.World;
            c.Send(new S2CFriendInfo { role_id = role.role_id, name = role.name, power = Power(world, role), online = true });
            foreach (long id in ListOf(world.friends, role.role_id))
            {
                Role friend = world.roles.Find(r => r.role_id == id);
                if (friend != null)
                {
                    c.Send(new S2CFriendInfo { role_id = id, name = friend.name, power = Power(world, friend), online = Online(c.server, id).Count > 0 });
                }
            }
            foreach (long id in ListOf(world.blocks, role.role_id))
            {
                Role blocked = world.roles.Find(r => r.role_id == id);
                if (blocked != null)
                {
                    c.Send(BlockOf(world, blocked));
                }
            }
            foreach (long[] invite in world.invites)
            {
                Role from = world.roles.Find(r => r.role_id == invite[1]);
                if (invite[2] == role.role_id && from != null)
                {
                    c.Send(new S2CFriendApply { invite_id = invite[0], user_id = 0, name = from.name, avatar = string.Empty, alliance_Tag = string.Empty });
                }
            }
            foreach (S2CChatRoomInfo room in world.chatRooms)
            {
                if (ListOf(world.chatRoomMembers, room.id).Contains(role.role_id))
                {
                    S2CChatRoomInfo seen = new S2CChatRoomInfo { id = room.id, name = room.name, welcomeMessage = room.welcomeMessage };
                    seen.message.AddRange(room.message.FindAll(l => !Hidden(world, role.role_id, l.role_id)));
                    c.Send(seen);
                }
            }
        }

        /// <summary>True when the viewer blocked the speaker: the speaker's lines do not reach the viewer.</summary>
        public static bool Hidden(World world, long viewer, long speaker)
        {
            return ListOf(world.blocks, viewer).Contains(speaker);
        }

        /// <summary>A line that the role says now (unix seconds) on a channel (1 kingdom, 2 alliance, 3 room, 4 private).</summary>
        public static PBChatMessage Line(World world, int type, long roleId, string text, long time)
        {
            Role role = world.roles.Find(r => r.role_id == roleId);
            RoleCity city;
            int vip = world.cities.TryGetValue(roleId, out city) ? city.vip_level : 0;
            return new PBChatMessage
            {
                type = type,
                role_id = roleId,
                role_name = role != null ? role.name : string.Empty,
                aliance_tag = string.Empty,
                avatar = string.Empty,
                content = text,
                time = time,
                vipActive = vip > 0,
                vip_level = vip,
            };
        }

        /// <summary>
        /// A line said by the player: an empty one is refused, and a role that never changed its name
        /// cannot chat. A kingdom line goes to everyone on the role's server, an alliance line to the
        /// members of the role's alliance (none when it is in no alliance), a room line to the room's
        /// members, a private line to both players; never to one who blocked the speaker.
        /// </summary>
        public static void Send(Connection c, C2SChatSend msg)
        {
            World world = c.World;
            string text = msg.content == null ? string.Empty : msg.content.Trim();
            int changes;
            if (c.role == null || text.Length == 0 || !world.nameChanges.TryGetValue(c.role.role_id, out changes) || changes == 0)
            {
                return;
            }
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            PBChatMessage line = Line(world, msg.type, c.role.role_id, text, now);
            List<long> to = new List<long>();
            if (msg.type == 1 || msg.type == 2)
            {
                if (!Channel(world, c.role, line, to))
                {
                    return;
                }
            }
            else if (msg.type == 3)
            {
                S2CChatRoomInfo room = world.chatRooms.Find(r => r.id == msg.chat_room_id);
                if (room == null || !ListOf(world.chatRoomMembers, room.id).Contains(c.role.role_id))
                {
                    return;
                }
                line.chatRoomId = room.id;
                room.message.Add(line);
                to.AddRange(world.chatRoomMembers[room.id]);
            }
            else if (msg.type == 4)
            {
                Role target = world.roles.Find(r => r.role_id == msg.to_role_id && r.server_id == c.role.server_id);
                if (target == null || target.role_id == c.role.role_id)
                {
                    return;
                }
                line.chatToRole = target.role_id;
                string key = Math.Min(c.role.role_id, target.role_id) + "-" + Math.Max(c.role.role_id, target.role_id);
                if (!world.privateChat.ContainsKey(key))
                {
                    world.privateChat[key] = new List<PBChatMessage>();
                }
                world.privateChat[key].Add(line);
                to.Add(c.role.role_id);
                to.Add(target.role_id);
            }
            else
            {
                return;
            }
            Deliver(c, line, to);
        }

        /// <summary>
        /// The player shares a mail of its box in its alliance's chat: a line with the mail's title and
        /// id, which a member opens (C2SShareMail). A player in no alliance shares nothing.
        /// </summary>
        public static void ShareMail(Connection c, C2SMailShare msg)
        {
            World world = c.World;
            S2CMaillInfo mail = c.role == null ? null : Mail.BoxOf(world, c.role.role_id).Find(m => m.id == msg.mail_id);
            List<long> to = new List<long>();
            if (mail == null || !AllianceMembers(world, c.role.role_id, to))
            {
                return;
            }
            PBChatMessage line = Line(world, 2, c.role.role_id, mail.title, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            line.mail_id = mail.id;
            Deliver(c, line, to);
        }

        /// <summary>
        /// Adds the roles that a kingdom line (type 1, kept in the server's chat: everyone on the role's
        /// server) or an alliance line (type 2: the members of the role's alliance) reaches; false when an
        /// alliance line has no alliance.
        /// </summary>
        public static bool Channel(World world, Role role, PBChatMessage line, List<long> to)
        {
            if (line.type != 1)
            {
                return AllianceMembers(world, role.role_id, to);
            }
            world.ChatOf(role.server_id).Add(line);
            to.AddRange(world.roles.FindAll(r => r.server_id == role.server_id).ConvertAll(r => r.role_id));
            return true;
        }

        /// <summary>Adds the members of the role's alliance to the list; false when the role is in no alliance.</summary>
        static bool AllianceMembers(World world, long roleId, List<long> to)
        {
            PBAlliance alliance = world.allianceState.AllianceOf(world, roleId);
            if (alliance == null)
            {
                return false;
            }
            to.AddRange(alliance.members.ConvertAll(m => m.role_id));
            return true;
        }

        /// <summary>Sends the player's line to those roles online that did not block the player.</summary>
        public static void Deliver(Connection c, PBChatMessage line, List<long> to)
        {
            foreach (long id in to)
            {
                if (!Hidden(c.World, id, c.role.role_id))
                {
                    foreach (Connection other in Online(c.server, id))
                    {
                        other.Send(new S2CChatMessage { msg = line });
                    }
                }
            }
        }

        /// <summary>
        /// The alliance channel opened: the client clears its own unread count, and the stand-in keeps
        /// no read marks, so there is nothing to change and nothing to answer.
        /// </summary>
        public static void Read(Connection c, C2SReadChating msg)
        {
        }

        /// <summary>
        /// A room's members asked for as its manage dialog opens: no script shows them (the dialog's
        /// own is not there), so the client waits for no answer, and asking changes nothing.
        /// </summary>
        public static void RoomMember(Connection c, C2SChatRoomMember msg)
        {
        }

        /// <summary>Puts a player of the world on the role's block list (not the role itself, not twice).</summary>
        public static void Block(Connection c, C2SFriendBlock msg)
        {
            World world = c.World;
            Role blocked = world.roles.Find(r => r.role_id == msg.role_id);
            if (c.role == null || blocked == null || blocked.role_id == c.role.role_id || Hidden(world, c.role.role_id, blocked.role_id))
            {
                return;
            }
            if (!world.blocks.ContainsKey(c.role.role_id))
            {
                world.blocks[c.role.role_id] = new List<long>();
            }
            world.blocks[c.role.role_id].Add(blocked.role_id);
            c.Send(BlockOf(world, blocked));
        }

        /// <summary>Takes a player off the role's block list; a player not on it changes nothing.</summary>
        public static void Unblock(Connection c, C2SFriendUnblock msg)
        {
            if (c.role != null && ListOf(c.World.blocks, c.role.role_id).Remove(msg.role_id))
            {
                c.Send(new S2CFriendUnblock { role_id = msg.role_id });
            }
        }

        /// <summary>A friend invitation to the role accepted: both players become friends.</summary>
        public static void Accept(Connection c, C2SFriendAccept msg)
        {
            long[] invite = CloseInvite(c, msg.role_id);
            if (invite == null)
            {
                return;
            }
            World world = c.World;
            foreach (long[] pair in new long[][] { new long[] { invite[1], invite[2] }, new long[] { invite[2], invite[1] } })
            {
                if (!world.friends.ContainsKey(pair[0]))
                {
                    world.friends[pair[0]] = new List<long>();
                }
                if (!world.friends[pair[0]].Contains(pair[1]))
                {
                    world.friends[pair[0]].Add(pair[1]);
                }
            }
            Role friend = world.roles.Find(r => r.role_id == invite[1]);
            c.Send(new S2CFriendInfo { role_id = friend.role_id, name = friend.name, power = Power(world, friend), online = Online(c.server, friend.role_id).Count > 0 });
        }

        /// <summary>A friend invitation to the role refused: it goes.</summary>
        public static void Reject(Connection c, C2SFriendReject msg)
        {
            CloseInvite(c, msg.role_id);
        }

        /// <summary>Takes the invitation (by its id, sent to the role) from the world and tells the client; null when there is none.</summary>
        static long[] CloseInvite(Connection c, long inviteId)
        {
            long[] invite = c.role == null ? null : c.World.invites.Find(i => i[0] == inviteId && i[2] == c.role.role_id && c.World.roles.Exists(r => r.role_id == i[1]));
            if (invite != null)
            {
                c.World.invites.Remove(invite);
                c.Send(new S2CFriendApplyClosed { invite_id = inviteId });
            }
            return invite;
        }

        static S2CFriendBlock BlockOf(World world, Role blocked)
        {
            return new S2CFriendBlock { roleId = blocked.role_id, name = blocked.name, allianceTag = string.Empty, avatar = string.Empty, power = (int)Power(world, blocked) };
        }

        /// <summary>The role's total power (its counter 32).</summary>
        static long Power(World world, Role role)
        {
            PBRoleData power = world.CityOf(role).datas.Find(d => d.type == 32);
            return power != null ? power.data : 0;
        }

        /// <summary>The connections on which the role is in the game now.</summary>
        static List<Connection> Online(Server server, long roleId)
        {
            return server.Connections().FindAll(c => c.role != null && c.role.role_id == roleId);
        }

        static List<long> ListOf(Dictionary<long, List<long>> lists, long owner)
        {
            List<long> list;
            return lists.TryGetValue(owner, out list) ? list : new List<long>();
        }
    }
}
