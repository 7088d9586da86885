// Stand-in for the game's login and game server: a fight between two roles' formations (more ships win; the loser loses all its ships, the winner as many as the loser had), played out in rounds.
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
            S2CAirCraftCarrier cv = null;
            foreach (S2CWarShipFormation f in formations)
            {
                cv = cv ?? world.FleetOf(roleId).carriers.Find(a => a.formationId == f.formationId);
            }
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
