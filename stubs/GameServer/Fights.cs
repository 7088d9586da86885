// Stand-in for the game's login and game server: a fight between two roles' formations (more ships win; the loser loses all its ships, the winner as many as the loser had), played out in rounds, and the battle report each side gets.
using System;
using System.Collections.Generic;
using net_pb;

namespace GameServer
{
    public static class Fights
    {
        const int Rounds = 3;

        /// <summary>
        /// Fights the attacker's formations against the defender's: the formations really lose their
        /// ships, each carrier gains as much experience as its side sank (rising a level each time it
        /// fills one), and the result tells both sides (carrier first, then the grids as they began)
        /// and each round's ships left.
        /// </summary>
        public static S2CFightResult Fight(World world, long attackerId, List<S2CWarShipFormation> attacking, long defenderId, List<S2CWarShipFormation> defending)
        {
            int attackers = Ships(attacking);
            int defenders = Ships(defending);
            int loss = Math.Min(attackers, defenders); // each side sinks as many as the smaller had
            S2CFightResult fight = new S2CFightResult
            {
                result = new PBFightOutcome { result = attackers > defenders, attacker = new PBFightSideReward { exp = loss }, defender = new PBFightSideReward { exp = loss } },
                attaker = Side(world, attackerId, attacking, attackers, loss),
                defender = Side(world, defenderId, defending, defenders, loss),
            };
            List<S2CGridWarShip> attackGrids = Grids(attacking);
            List<S2CGridWarShip> defendGrids = Grids(defending);
            int[] attackLost = Losses(attackGrids, attackers, loss);
            int[] defendLost = Losses(defendGrids, defenders, loss);
            for (int r = 1; r <= Rounds; r++)
            {
                fight.script.Add(new S2CFightScript { attacker = Left(attackGrids, attackLost, r), defender = Left(defendGrids, defendLost, r) });
            }
            Sink(attacking, attackGrids, attackLost);
            Sink(defending, defendGrids, defendLost);
            return fight;
        }

        /// <summary>One side: its role, its first carrier (member 0, the CVData id) with level and experience after the fight, its grids as they began; the side sank as many ships as it lost.</summary>
        static S2CFightRole Side(World world, long roleId, List<S2CWarShipFormation> formations, int ships, int loss)
        {
            S2CFightRole side = new S2CFightRole { roleId = roleId, hp = ships, currentHp = ships - loss, addExp = loss };
            S2CAirCraftCarrier cv = Carrier(world, roleId, formations);
            if (cv != null)
            {
                Carriers.AddExp(world.FleetOf(roleId), cv, loss);
                side.level = cv.level;
                side.exp = cv.exp;
            }
            side.member.Add(new S2CFightMember { pos = 0, num = 1, troopId = cv == null ? 0 : cv.infoId });
            foreach (S2CGridWarShip g in Grids(formations))
            {
                side.member.Add(new S2CFightMember { pos = g.gridId, num = g.num, troopId = g.warShipId });
            }
            return side;
        }

        /// <summary>The carrier of the side's first formation that has one, or null.</summary>
        static S2CAirCraftCarrier Carrier(World world, long roleId, List<S2CWarShipFormation> formations)
        {
            S2CAirCraftCarrier cv = null;
            foreach (S2CWarShipFormation f in formations)
            {
                cv = cv ?? world.FleetOf(roleId).carriers.Find(a => a.formationId == f.formationId);
            }
            return cv;
        }

        /// <summary>
        /// Each side gets the fight's battle report (group 3; branch 11 when its side won, 12 when it
        /// lost, titled by the branch's Mail_Title_ text), with the fight's id for the replay (a pirate side gets none, and its pirate id tells
        /// the client of it): both sides' commanders and their places (the
        /// attacker's city, the tile fought for), their carriers (kind, formation, level, experience gained, health) and their ships sent and
        /// lost by kind.
        /// </summary>
        public static void Report(Connection c, long fightId, S2CFightResult fight, List<S2CWarShipFormation> attacking, List<S2CWarShipFormation> defending, PBPoint tile, int pirateId = 0)
        {
            S2CFightScript last = fight.script[fight.script.Count - 1];
            S2CTeam attacker = new S2CTeam { leader = Leader(c.World, fight.attaker, last.attacker, attacking, c.World.cities[fight.attaker.roleId].point) };
            S2CTeam defender = new S2CTeam { leader = Leader(c.World, fight.defender, last.defender, defending, tile) };
            defender.leader.pirateId = pirateId;
            foreach (S2CFightLeader mine in new S2CFightLeader[] { attacker.leader, defender.leader })
            {
                if (mine.roleId == 0)
                {
                    continue;
                }
                bool attacked = mine == attacker.leader;
                S2CFightLeader other = attacked ? defender.leader : attacker.leader;
                int branch = attacked == fight.result.result ? 11 : 12;
                Mail.Arrive(c.World, new S2CMaillInfo
                {
                    id = c.World.nextMailId++,
                    type = 2,
                    group = 3,
                    branch_type = branch,
                    time = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                    title = Tables.Load("Translation").Find(r => r[""] == "Mail_Title_" + branch)["English"],
                    content = string.Empty,
                    fromer_id = other.roleId,
                    from = other.name,
                    from_alliance = other.allanceTag,
                    from_avatar = string.Empty,
                    to = mine.name,
                    to_id = mine.roleId,
                    reportType = "MailReportBattle",
                    accessory = new PBMailAccessory { rewards = new PBMailRewards(), fightMail = new PBFightMail { fightId = fightId, attackOrdefen = attacked ? 1 : 0, attacker = attacker, defenser = defender } },
                });
            }
        }

        /// <summary>A side's commander in a battle report: its ships as they began (total) and as many lost as the last round left short.</summary>
        static S2CFightLeader Leader(World world, S2CFightRole side, List<S2CFightMember> left, List<S2CWarShipFormation> formations, PBPoint at)
        {
            Role role = world.roles.Find(r => r.role_id == side.roleId);
            PBAlliance alliance = world.allianceState.AllianceOf(world, side.roleId);
            S2CAirCraftCarrier cv = Carrier(world, side.roleId, formations);
            S2CFightLeader leader = new S2CFightLeader
            {
                roleId = side.roleId,
                name = role == null ? string.Empty : role.name,
                allanceTag = alliance == null ? string.Empty : alliance.tag,
                airCraftId = (int)side.member[0].troopId,
                formationId = cv == null ? 0 : cv.formationId,
                level = side.level,
                exp = side.addExp,
                currentHp = cv == null ? 0 : cv.currentHp,
                point = new PBPoint { x = at.x, y = at.y },
                rewards = new PBRewardList(),
            };
            for (int i = 1; i < side.member.Count; i++)
            {
                Count(leader.total, (int)side.member[i].troopId, side.member[i].num);
                Count(leader.lost, (int)side.member[i].troopId, side.member[i].num - left[i - 1].num);
            }
            return leader;
        }

        static void Count(List<PBIntKeyValue> ships, int troop, int n)
        {
            PBIntKeyValue kind = ships.Find(k => k.key == troop);
            if (kind == null)
            {
                ships.Add(new PBIntKeyValue { key = troop, value = n });
            }
            else
            {
                kind.value += n;
            }
        }

        /// <summary>Each grid's share of the side's loss (the rest of the division goes to the first grids).</summary>
        static int[] Losses(List<S2CGridWarShip> grids, int ships, int loss)
        {
            int[] lost = new int[grids.Count];
            int left = loss;
            for (int i = 0; i < grids.Count; i++)
            {
                lost[i] = ships == 0 ? 0 : grids[i].num * loss / ships;
                left -= lost[i];
            }
            for (int i = 0; i < grids.Count && left > 0; i++)
            {
                int more = Math.Min(left, grids[i].num - lost[i]);
                lost[i] += more;
                left -= more;
            }
            return lost;
        }

        /// <summary>The grids' ships after round r of the fight.</summary>
        static List<S2CFightMember> Left(List<S2CGridWarShip> grids, int[] lost, int r)
        {
            List<S2CFightMember> left = new List<S2CFightMember>();
            for (int i = 0; i < grids.Count; i++)
            {
                left.Add(new S2CFightMember { pos = grids[i].gridId, num = grids[i].num - lost[i] * r / Rounds, troopId = grids[i].warShipId });
            }
            return left;
        }

        /// <summary>The ships lost are gone from their formations; an emptied grid is dropped.</summary>
        static void Sink(List<S2CWarShipFormation> formations, List<S2CGridWarShip> grids, int[] lost)
        {
            for (int i = 0; i < grids.Count; i++)
            {
                grids[i].num -= lost[i];
            }
            foreach (S2CWarShipFormation f in formations)
            {
                f.ship.RemoveAll(s => s.num <= 0);
            }
        }

        static List<S2CGridWarShip> Grids(List<S2CWarShipFormation> formations)
        {
            List<S2CGridWarShip> grids = new List<S2CGridWarShip>();
            foreach (S2CWarShipFormation f in formations)
            {
                grids.AddRange(f.ship);
            }
            return grids;
        }

        static int Ships(List<S2CWarShipFormation> formations)
        {
            int n = 0;
            foreach (S2CGridWarShip g in Grids(formations))
            {
                n += g.num;
            }
            return n;
        }
    }
}
