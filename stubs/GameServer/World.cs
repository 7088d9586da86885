// Stand-in for the game's login and game server: the one world in memory, seeded from world.txt.
using System;
using System.Collections.Generic;
using System.IO;
using net_pb;

namespace GameServer
{
    public class World
    {
        public string version;
        public List<WorldServer> servers = new List<WorldServer>();
        public List<Account> accounts = new List<Account>();
        public List<Role> roles = new List<Role>();
        /// <summary>Each role's city by role id; role id 0 holds the city that a new role starts with.</summary>
        public Dictionary<long, RoleCity> cities = new Dictionary<long, RoleCity>();
        /// <summary>The kingdom chat of each server by server id, oldest line first.</summary>
        public Dictionary<int, List<PBChatMessage>> chat = new Dictionary<int, List<PBChatMessage>>();
        /// <summary>The alliances of every server (PBAlliance.country_id is the server id), in world.txt order.</summary>
        public List<PBAlliance> alliances = new List<PBAlliance>();
        /// <summary>Each alliance's amount of each statistic by alliance id: what the alliance rankings sort by.</summary>
        public Dictionary<long, Dictionary<int, long>> allianceStats = new Dictionary<long, Dictionary<int, long>>();
        /// <summary>How many times each role changed its name, by role id (a role that never did cannot chat yet).</summary>
        public Dictionary<long, int> nameChanges = new Dictionary<long, int>();
        /// <summary>The players that each role blocked, by role id: their chat lines do not reach it.</summary>
        public Dictionary<long, List<long>> blocks = new Dictionary<long, List<long>>();
        /// <summary>The friends of each role, by role id.</summary>
        public Dictionary<long, List<long>> friends = new Dictionary<long, List<long>>();
        /// <summary>The chat rooms (their lines oldest first) and the role ids of each room's members.</summary>
        public List<S2CChatRoomInfo> chatRooms = new List<S2CChatRoomInfo>();
        public Dictionary<long, List<long>> chatRoomMembers = new Dictionary<long, List<long>>();
        /// <summary>The private lines between two roles, by the lower and the higher role id, oldest first.</summary>
        public Dictionary<string, List<PBChatMessage>> privateChat = new Dictionary<string, List<PBChatMessage>>();
        /// <summary>The friend invitations waiting for an answer: invite_id, the inviting role and the invited one.</summary>
        public List<long[]> invites = new List<long[]>();
        /// <summary>Each role's mail box by role id.</summary>
        public Dictionary<long, List<S2CMaillInfo>> mailboxes = new Dictionary<long, List<S2CMaillInfo>>();
        /// <summary>The id the next mail gets.</summary>
        public long nextMailId = 1;
        /// <summary>The empire quests by id, in world.txt order: what finishes each and what collecting it gives.</summary>
        public List<QuestDef> quests = new List<QuestDef>();
        /// <summary>Each role's quest states (1 finished, 2 collected; a quest not named is to do) by role id; role 0 for new roles.</summary>
        public Dictionary<long, Dictionary<int, int>> questStates = new Dictionary<long, Dictionary<int, int>>();
        /// <summary>Each role's fleet (barracks, formations, carriers, planes) by role id.</summary>
        public Dictionary<long, RoleFleet> fleets = new Dictionary<long, RoleFleet>();
        /// <summary>The pay offers of each server by server id, in world.txt order.</summary>
        public Dictionary<int, List<S2CPayReward>> payRewards = new Dictionary<int, List<S2CPayReward>>();
        /// <summary>The daily purchase limit of each gold pack by pay id (0 none).</summary>
        public Dictionary<int, int> packLimits = new Dictionary<int, int>();
        /// <summary>Each role's purchases by role id: arg1 the pay id, arg2 the times bought, arg3 today's.</summary>
        public Dictionary<long, List<PBArg3>> charges = new Dictionary<long, List<PBArg3>>();
        /// <summary>The pass-through arguments handed out for purchases; none of them was ever paid.</summary>
        public List<string> orders = new List<string>();
        /// <summary>The alliances' members' applications, boards, gifts, helps, tower requests and alliance points.</summary>
        public AllianceState allianceState = new AllianceState();
        /// <summary>The events of every server, in world.txt order.</summary>
        public List<WorldEvent> events = new List<WorldEvent>();
        /// <summary>Points in each event: by Event id, then by role id (alliance id for the alliance event).</summary>
        public Dictionary<int, Dictionary<long, long>> eventPoints = new Dictionary<int, Dictionary<long, long>>();
        /// <summary>The targets of each kind's event, lowest first.</summary>
        public Dictionary<int, List<PBEventTarget>> eventTargets = new Dictionary<int, List<PBEventTarget>>();
        /// <summary>When each server opened (Unix seconds), by server id.</summary>
        public Dictionary<int, long> serverOpened = new Dictionary<int, long>();
        /// <summary>The past events, newest first.</summary>
        public List<WorldEventRecord> eventRecords = new List<WorldEventRecord>();
        /// <summary>The step that each guide reached (-1 done), by role id; a new role has none.</summary>
        public Dictionary<long, Dictionary<int, int>> guides = new Dictionary<long, Dictionary<int, int>>();
        /// <summary>The world map's resource tiles (the cities stand on the roles' points).</summary>
        public WorldMap map = new WorldMap();
        /// <summary>Each role's wonder score: key the BermudaAward row its rewards follow, value the points.</summary>
        public Dictionary<long, PBIntKeyValue> wonderScores = new Dictionary<long, PBIntKeyValue>();
        /// <summary>Each role's alert layout switches: [0] go all out, [1] automatic defence (1 on, 0 off).</summary>
        public Dictionary<long, int[]> dockAlerts = new Dictionary<long, int[]>();
        /// <summary>The pirate bases and the pirates that the roles' fleet slots hunt.</summary>
        public Pirates pirates = new Pirates();
        /// <summary>The marches heading for the roles' cities.</summary>
        public Watches watches = new Watches();
        /// <summary>The rallies that the alliances' members lead.</summary>
        public Rallies rallies = new Rallies();
        /// <summary>The fleets that alliance members keep stationed at each other's cities.</summary>
        public AllianceArmies allianceArmies = new AllianceArmies();

        public static World Load(string path)
        {
            World world = new World();
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            int lineNo = 0;
            List<string[]> mails = new List<string[]>();
            foreach (string raw in File.ReadAllLines(path))
            {
                lineNo++;
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] f = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                switch (f[0])
                {
                    case "version":
                        world.version = f[1];
                        break;
                    case "server":
                        world.servers.Add(new WorldServer { id = int.Parse(f[1]), recommend = f[2] == "1", name = Rest(f, 3) });
                        break;
                    case "account":
                        world.accounts.Add(new Account
                        {
                            name = f[1],
                            password = None(f[2]),
                            devicecode = None(f[3]),
                            is_bind = int.Parse(f[4]),
                            last_server_id = int.Parse(f[5]),
                        });
                        break;
                    case "role":
                        world.roles.Add(new Role { account = f[1], server_id = int.Parse(f[2]), role_id = long.Parse(f[3]), name = Rest(f, 4) });
                        break;
                    case "city":
                        RoleCity city = world.City(long.Parse(f[1]));
                        city.vip_level = int.Parse(f[2]);
                        city.gold = long.Parse(f[3]);
                        city.oil = long.Parse(f[4]);
                        city.electric = long.Parse(f[5]);
                        city.uranium = long.Parse(f[6]);
                        break;
                    case "roledata":
                        world.City(long.Parse(f[1])).datas.Add(new PBRoleData { type = int.Parse(f[2]), data = long.Parse(f[3]) });
                        break;
                    case "building":
                        int type = int.Parse(f[3]);
                        world.City(long.Parse(f[1])).buildings.Add(new S2CBuildingInfo
                        {
                            id = int.Parse(f[2]),
                            type = type,
                            level = int.Parse(f[4]),
                            state = int.Parse(f[5]),
                            is_empty = type == 0,
                            unlock = 1,
                            summary_time = now,
                        });
                        break;
                    case "locked":
                        world.City(long.Parse(f[1])).buildings.Find(b => b.id == int.Parse(f[2])).unlock = 0;
                        break;
                    case "collected":
                        world.City(long.Parse(f[1])).buildings.Find(b => b.id == int.Parse(f[2])).summary_time = now - long.Parse(f[3]);
                        break;
                    case "item":
                        world.City(long.Parse(f[1])).items.Add(new PBItem { item_id = int.Parse(f[2]), num = int.Parse(f[3]) });
                        break;
                    case "queue":
                        long left = long.Parse(f[4]);
                        PBStrings args = new PBStrings();
                        for (int i = 5; i < f.Length; i++)
                        {
                            args.values.Add(f[i]);
                        }
                        world.City(long.Parse(f[1])).queues.Add(new PBQueueTimeInfo
                        {
                            type = int.Parse(f[2]),
                            index = int.Parse(f[3]),
                            args = args,
                            beginTime = (int)now,
                            endTime = (int)(now + left),
                            finalTime = now + left,
                        });
                        break;
                    case "alliance":
                        long leader = long.Parse(f[5]);
                        Role leaderRole = world.roles.Find(r => r.role_id == leader);
                        world.alliances.Add(new PBAlliance
                        {
                            id = long.Parse(f[1]),
                            country_id = int.Parse(f[2]),
                            tag = f[3],
                            symbol = f[4],
                            role_id = leader,
                            role_name = leaderRole != null ? leaderRole.name : string.Empty,
                            members_num = int.Parse(f[6]),
                            power = long.Parse(f[7]),
                            kills = long.Parse(f[8]),
                            gift_level = int.Parse(f[9]),
                            recruit_state = int.Parse(f[10]),
                            name = Rest(f, 11),
                        });
                        break;
                    case "alliancestat":
                        Dictionary<long, Dictionary<int, long>> stats = world.allianceStats;
                        long owner = long.Parse(f[1]);
                        if (!stats.ContainsKey(owner))
                        {
                            stats[owner] = new Dictionary<int, long>();
                        }
                        stats[owner][int.Parse(f[2])] = long.Parse(f[3]);
                        break;
                    case "quest":
                        world.quests.Add(new QuestDef
                        {
                            id = int.Parse(f[1]),
                            group = int.Parse(f[2]),
                            type = int.Parse(f[3]),
                            arg1 = int.Parse(f[4]),
                            arg2 = int.Parse(f[5]),
                            gold = long.Parse(f[6]),
                            electric = long.Parse(f[7]),
                            oil = long.Parse(f[8]),
                            uranium = long.Parse(f[9]),
                            item = int.Parse(f[10]),
                            num = int.Parse(f[11]),
                        });
                        break;
                    case "rolequest":
                        long questRole = long.Parse(f[1]);
                        if (!world.questStates.ContainsKey(questRole))
                        {
                            world.questStates[questRole] = new Dictionary<int, int>();
                        }
                        world.questStates[questRole][int.Parse(f[2])] = int.Parse(f[3]);
                        break;
                    case "event":
                        world.events.Add(new WorldEvent { id = int.Parse(f[1]), kind = int.Parse(f[2]), eventType = int.Parse(f[3]), startHour = int.Parse(f[4]), overHour = int.Parse(f[5]) });
                        break;
                    case "eventpoint":
                        int pointEvent = int.Parse(f[1]);
                        if (!world.eventPoints.ContainsKey(pointEvent))
                        {
                            world.eventPoints[pointEvent] = new Dictionary<long, long>();
                        }
                        world.eventPoints[pointEvent][long.Parse(f[2])] = long.Parse(f[3]);
                        break;
                    case "opened":
                        world.serverOpened[int.Parse(f[1])] = now - long.Parse(f[2]) * 86400;
                        break;
                    case "eventtarget":
                        int targetKind = int.Parse(f[1]);
                        if (!world.eventTargets.ContainsKey(targetKind))
                        {
                            world.eventTargets[targetKind] = new List<PBEventTarget>();
                        }
                        world.eventTargets[targetKind].Add(new PBEventTarget
                        {
                            target_point = long.Parse(f[2]),
                            target_reward = new PBReward { type = int.Parse(f[3]), arg1 = long.Parse(f[4]), arg2 = int.Parse(f[5]) },
                        });
                        break;
                    case "eventrecord":
                        WorldEventRecord record = new WorldEventRecord { kind = int.Parse(f[1]), eventType = int.Parse(f[2]), time = f[3] };
                        for (int i = 4; i < f.Length; i++)
                        {
                            string[] place = f[i].Split(':');
                            record.ranking.Add(new KeyValuePair<long, long>(long.Parse(place[0]), long.Parse(place[1])));
                        }
                        world.eventRecords.Add(record);
                        break;
                    case "guide":
                        long guideRole = long.Parse(f[1]);
                        if (!world.guides.ContainsKey(guideRole))
                        {
                            world.guides[guideRole] = new Dictionary<int, int>();
                        }
                        world.guides[guideRole][int.Parse(f[2])] = int.Parse(f[3]);
                        break;
                    case "chat":
                        world.AddChat(int.Parse(f[1]), long.Parse(f[2]), Rest(f, 3), now);
                        break;
                    case "formation":
                        S2CWarShipFormation formation = new S2CWarShipFormation { formationId = int.Parse(f[2]), state = int.Parse(f[3]) };
                        // optional: <carrier produceId> <grid:Ship id:count ...>
                        formation.airCraft = f.Length > 4 ? int.Parse(f[4]) : 0;
                        for (int i = 5; i < f.Length; i++)
                        {
                            string[] g = f[i].Split(':');
                            formation.ship.Add(new S2CGridWarShip { gridId = int.Parse(g[0]), warShipId = int.Parse(g[1]), num = int.Parse(g[2]) });
                        }
                        world.City(long.Parse(f[1])).formations.Add(formation);
                        break;
                    case "point":
                        RoleCity at = world.City(long.Parse(f[1]));
                        at.point = new PBPoint { x = int.Parse(f[2]), y = int.Parse(f[3]) };
                        break;
                    case "hero":
                        RoleCity heroCity = world.City(long.Parse(f[1]));
                        heroCity.hero_level = int.Parse(f[2]);
                        heroCity.hero_exp = long.Parse(f[3]);
                        heroCity.avatar = f[4];
                        break;
                    case "buff":
                        world.City(long.Parse(f[1])).buffs.Add(new PBBoostsLimitCount
                        {
                            id = int.Parse(f[2]),
                            count = int.Parse(f[3]),
                            begin_time = (int)now,
                            end_time = (int)(now + long.Parse(f[4])),
                        });
                        break;
                    case "payreward":
                        int payServer = int.Parse(f[1]);
                        if (!world.payRewards.ContainsKey(payServer))
                        {
                            world.payRewards[payServer] = new List<S2CPayReward>();
                        }
                        world.payRewards[payServer].Add(new S2CPayReward
                        {
                            id = int.Parse(f[2]),
                            specialGoods = int.Parse(f[3]),
                            payGroup = int.Parse(f[4]),
                            goodsId = f[5],
                            pay = f[6],
                            payShould = f[7],
                            getgold = int.Parse(f[8]),
                            heading = f[9],
                            res = f[10],
                            reward = f[11],
                            rewardBonus = int.Parse(f[12]),
                            rewardCnd = int.Parse(f[13]),
                            rewardCndnum = long.Parse(f[14]),
                            rewardHour = int.Parse(f[15]),
                            rewardLimit = int.Parse(f[16]),
                            rewardOrder = int.Parse(f[17]),
                            rewardSpecial = int.Parse(f[18]),
                            rewardStatus = f[19],
                            rewardText = f[20],
                            startingTime = f[21],
                            rewardTs = f[22],
                            carrierR = None(f[23]),
                        });
                        break;
                    case "pack":
                        world.packLimits[int.Parse(f[1])] = int.Parse(f[2]);
                        break;
                    case "charge":
                        long buyer = long.Parse(f[1]);
                        if (!world.charges.ContainsKey(buyer))
                        {
                            world.charges[buyer] = new List<PBArg3>();
                        }
                        world.charges[buyer].Add(new PBArg3 { arg1 = int.Parse(f[2]), arg2 = int.Parse(f[3]), arg3 = int.Parse(f[4]) });
                        break;
                    case "vip":
                        RoleCity vipCity = world.City(long.Parse(f[1]));
                        vipCity.vip_point = int.Parse(f[2]);
                        vipCity.vip_expire_time = now + long.Parse(f[3]);
                        break;
                    case "namechanges":
                        world.nameChanges[long.Parse(f[1])] = int.Parse(f[2]);
                        break;
                    case "block":
                    case "friend":
                        Dictionary<long, List<long>> lists = f[0] == "block" ? world.blocks : world.friends;
                        long listOwner = long.Parse(f[1]);
                        if (!lists.ContainsKey(listOwner))
                        {
                            lists[listOwner] = new List<long>();
                        }
                        lists[listOwner].Add(long.Parse(f[2]));
                        break;
                    case "chatroom":
                        long roomId = long.Parse(f[1]);
                        world.chatRooms.Add(new S2CChatRoomInfo { id = roomId, name = Rest(f, 3), welcomeMessage = string.Empty });
                        world.chatRoomMembers[roomId] = new List<long>(Array.ConvertAll(f[2].Split(','), long.Parse));
                        break;
                    case "chatroomwelcome":
                        world.chatRooms.Find(r => r.id == long.Parse(f[1])).welcomeMessage = Rest(f, 2);
                        break;
                    case "chatroomline":
                        S2CChatRoomInfo lineRoom = world.chatRooms.Find(r => r.id == long.Parse(f[1]));
                        PBChatMessage roomLine = Chat.Line(world, 3, long.Parse(f[2]), Rest(f, 3), now);
                        roomLine.chatRoomId = lineRoom.id;
                        lineRoom.message.Add(roomLine);
                        break;
                    case "invite":
                        world.invites.Add(new long[] { long.Parse(f[1]), long.Parse(f[2]), long.Parse(f[3]) });
                        break;
                    case "mail":
                        mails.Add(f);
                        break;
                    case "allymember":
                    case "allyapply":
                    case "allycomment":
                    case "allygift":
                    case "allyhelp":
                    case "allytower":
                    case "allytowerres":
                    case "allyintro":
                    case "allystore":
                    case "loyalty":
                        world.allianceState.Load(world, f, now);
                        break;
                    case "troop":
                        world.FleetOf(long.Parse(f[1])).troops.Add(new S2CTroopInfo { id = int.Parse(f[2]), count = int.Parse(f[3]) });
                        break;
                    case "carrier":
                        world.FleetOf(long.Parse(f[1])).carriers.Add(Carriers.Deck(new S2CAirCraftCarrier
                        {
                            produceId = int.Parse(f[2]),
                            infoId = int.Parse(f[3]),
                            level = int.Parse(f[4]),
                            state = int.Parse(f[5]),
                            formationId = int.Parse(f[6]),
                            currentHp = int.Parse(f[7]),
                            exp = f.Length > 8 ? long.Parse(f[8]) : 0,
                            needTime = -1,
                        }));
                        break;
                    case "cvskill":
                        {
                            RoleFleet fleet = world.FleetOf(long.Parse(f[1]));
                            int produceId = int.Parse(f[2]);
                            if (!fleet.skills.ContainsKey(produceId))
                            {
                                fleet.skills[produceId] = new List<PBIntKeyValue>();
                            }
                            fleet.skills[produceId].Add(new PBIntKeyValue { key = int.Parse(f[3]), value = int.Parse(f[4]) });
                        }
                        break;
                    case "cvpiece":
                        world.FleetOf(long.Parse(f[1])).pieces.Add(new PBIntKeyValue { key = int.Parse(f[2]), value = int.Parse(f[3]) });
                        break;
                    case "academy":
                        world.FleetOf(long.Parse(f[1])).academy.Add(new PBIntKeyValue { key = int.Parse(f[2]), value = int.Parse(f[3]) });
                        break;
                    case "guard":
                        world.FleetOf(long.Parse(f[1])).alertFormationId = int.Parse(f[2]);
                        break;
                    case "wounded":
                        world.City(long.Parse(f[1])).wounded.Add(new S2CTroopInfo { id = int.Parse(f[2]), count = int.Parse(f[3]) });
                        break;
                    case "rss":
                        world.map.Load(f);
                        break;
                    case "piratebase":
                    case "wanted":
                        world.pirates.Load(f);
                        break;
                    case "watch":
                        world.watches.Load(f, now);
                        break;
                    case "rally":
                        world.rallies.Load(f, now);
                        break;
                    case "wonder":
                        world.map.LoadWonder(f);
                        break;
                    case "wonderscore":
                        world.wonderScores[long.Parse(f[1])] = new PBIntKeyValue { key = int.Parse(f[2]), value = int.Parse(f[3]) };
                        break;
                    case "reinforce":
                        world.allianceArmies.Load(f);
                        break;
                    case "plane":
                        PBPlaneInfo plane = new PBPlaneInfo { produce_id = int.Parse(f[2]), plane_id = int.Parse(f[3]), level = int.Parse(f[4]), exp = long.Parse(f[5]) };
                        world.City(long.Parse(f[1])).items.Add(new PBItem { item_id = plane.produce_id, num = 1, plane = plane });
                        world.FleetOf(long.Parse(f[1])).planes.Add(plane);
                        break;
                    case "planemade":
                        world.FleetOf(long.Parse(f[1])).made = new PBHavePlaneInfo { opt = int.Parse(f[2]), produce_id = int.Parse(f[3]), plane_id = int.Parse(f[4]), level = int.Parse(f[5]) };
                        break;
                    default:
                        throw new InvalidDataException(path + ":" + lineNo + ": unknown record '" + f[0] + "'");
                }
            }
            // A battle report names its sides' carriers, which the file may list after the mail.
            foreach (string[] mail in mails)
            {
                Mail.Load(world, mail, now);
            }
            // A city holds every slot of the CitySpace table; a slot that the file leaves out is empty.
            // Every role has the counters that the client reads: the commander window's (1 battles won,
            // 2 lost, 9 kills, 10-12 the other counts), the first peace (30, 114), power (32), the city's
            // (101, 107, 110), the login streak (115), the battle sound (208) and the asks before spending
            // gold (209) and buying an item (210); a counter that the file leaves out is 0.
            foreach (RoleCity city in world.cities.Values)
            {
                foreach (int type in new int[] { 1, 2, 9, 10, 11, 12, 30, 32, 101, 107, 110, 114, 115, 208, 209, 210 })
                {
                    if (!city.datas.Exists(d => d.type == type))
                    {
                        city.datas.Add(new PBRoleData { type = type });
                    }
                }
                foreach (Dictionary<string, string> space in Tables.Load("CitySpace"))
                {
                    int id = int.Parse(space[""]);
                    if (!city.buildings.Exists(b => b.id == id))
                    {
                        city.buildings.Add(new S2CBuildingInfo { id = id, level = 0, state = 1, is_empty = true, unlock = 1, summary_time = now });
                    }
                }
            }
            return world;
        }

        /// <summary>The city kept for the role id, made empty when there is none yet (while reading world.txt).</summary>
        RoleCity City(long roleId)
        {
            RoleCity city;
            if (!cities.TryGetValue(roleId, out city))
            {
                city = new RoleCity();
                cities[roleId] = city;
            }
            return city;
        }

        /// <summary>The role's fleet, empty when it has none yet.</summary>
        public RoleFleet FleetOf(long roleId)
        {
            RoleFleet fleet;
            if (!fleets.TryGetValue(roleId, out fleet))
            {
                fleet = new RoleFleet();
                fleets[roleId] = fleet;
            }
            return fleet;
        }

        /// <summary>The role's city; a role without one gets its own copy of the new roles' city.</summary>
        public RoleCity CityOf(Role role)
        {
            RoleCity city;
            if (!cities.TryGetValue(role.role_id, out city))
            {
                RoleCity start;
                city = cities.TryGetValue(0, out start) ? start.Copy(DateTimeOffset.UtcNow.ToUnixTimeSeconds()) : new RoleCity();
                cities[role.role_id] = city;
            }
            return city;
        }

        /// <summary>The kingdom chat of the server, oldest line first.</summary>
        public List<PBChatMessage> ChatOf(int serverId)
        {
            List<PBChatMessage> lines;
            if (!chat.TryGetValue(serverId, out lines))
            {
                lines = new List<PBChatMessage>();
                chat[serverId] = lines;
            }
            return lines;
        }

        /// <summary>A kingdom chat line that the role said on its server at the time (unix seconds).</summary>
        void AddChat(int serverId, long roleId, string text, long time)
        {
            Role role = roles.Find(r => r.role_id == roleId);
            PBChatMessage line = new PBChatMessage
            {
                type = 1,
                role_id = roleId,
                role_name = role != null ? role.name : string.Empty,
                aliance_tag = string.Empty,
                avatar = string.Empty,
                content = text,
                time = time,
            };
            ChatOf(serverId).Add(line);
        }

        /// <summary>The alliances of the server, in world.txt order.</summary>
        public List<PBAlliance> AlliancesOf(int serverId)
        {
            return alliances.FindAll(a => a.country_id == serverId);
        }

        static string None(string value)
        {
            return value == "-" ? null : value;
        }

        static string Rest(string[] f, int from)
        {
            return string.Join(" ", f, from, f.Length - from);
        }

        public WorldServer FindServer(int id)
        {
            return servers.Find(s => s.id == id);
        }

        public WorldServer RecommendedServer()
        {
            WorldServer server = servers.Find(s => s.recommend);
            return server != null ? server : servers[0];
        }

        public Account FindAccount(string name)
        {
            return accounts.Find(a => a.name == name);
        }

        public Account FindAccountByDevice(string devicecode)
        {
            return accounts.Find(a => a.devicecode != null && a.devicecode == devicecode);
        }

        public List<Role> RolesOf(Account account)
        {
            return roles.FindAll(r => r.account == account.name);
        }

        public Role FindRole(Account account, int serverId)
        {
            return roles.Find(r => r.account == account.name && r.server_id == serverId);
        }

        /// <summary>A device code seen for the first time: a new account, not bound, with no password.</summary>
        public Account NewGuest(string devicecode)
        {
            int n = accounts.Count + 1;
            while (FindAccount("guest" + n) != null)
            {
                n++;
            }
            Account account = new Account { name = "guest" + n, devicecode = devicecode, is_bind = 0 };
            accounts.Add(account);
            return account;
        }

        /// <summary>A new role of the account on the server; its id is server_id * 1000000 + the next number there.</summary>
        public Role NewRole(Account account, int serverId)
        {
            long first = (long)serverId * 1000000;
            long id = first + 1;
            foreach (Role r in roles)
            {
                if (r.server_id == serverId && r.role_id >= id)
                {
                    id = r.role_id + 1;
                }
            }
            Role role = new Role { account = account.name, server_id = serverId, role_id = id, name = "Commander " + (id - first) };
            roles.Add(role);
            return role;
        }
    }
}
