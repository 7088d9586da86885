// Stand-in for the game's login and game server: the role's fleet (barracks, formations, carriers), sent on entering and changed by its requests.
using System;
using System.Collections.Generic;
using net_pb;

namespace GameServer
{
    public static class Fleet
    {
        /// <summary>The Text id of a formation change that asks for more ships than the barracks hold.</summary>
        public const int ShipsNotEnough = -120023;
        /// <summary>The Text id of a formation change that puts more ships in a slot than the carrier commands.</summary>
        public const int SlotFull = -120024;
        /// <summary>The Text id of ships put in a formation that has no carrier.</summary>
        public const int NoCarrier = -120016;

        /// <summary>Sent when the role enters the game: its carriers, its formations and the warships of its barracks.</summary>
        public static void Enter(Connection c, Role role)
        {
            RoleFleet fleet = c.World.FleetOf(role.role_id);
            foreach (S2CAirCraftCarrier cv in fleet.carriers)
            {
                Carriers.SetRepairTime(cv);
                Carriers.SetSkillPoints(fleet, cv);
                c.Send(cv);
                Carriers.SendSkills(c, fleet, cv);
            }
            Carriers.SendPieces(c, fleet);
            foreach (PBIntKeyValue claim in fleet.claims)
            {
                c.Send(new S2CCVReveice { info_id = claim.key, num = claim.value });
            }
            Carriers.SendAcademy(c, fleet);
            c.Send(Formations(c.World, role));
            S2CBarrackTroops troops = new S2CBarrackTroops();
            foreach (S2CTroopInfo t in fleet.troops)
            {
                troops.troops.Add(new S2CTroopInfo { id = t.id, count = t.count });
            }
            c.Send(troops);
        }

        /// <summary>The role's formations and the one that guards its base.</summary>
        static S2CWarShipFormations Formations(World world, Role role)
        {
            S2CWarShipFormations formations = new S2CWarShipFormations { alertFormationId = world.FleetOf(role.role_id).alertFormationId };
            formations.formations.AddRange(world.CityOf(role).formations);
            return formations;
        }

        /// <summary>
        /// Makes the formation the one that guards the base; a formation without a carrier (state 0)
        /// cannot. The role gets its formations with the guard as it stands.
        /// </summary>
        public static void ChangeState(Connection c, C2SChangFormationState msg)
        {
            S2CWarShipFormation formation = c.World.CityOf(c.role).formations.Find(f => f.formationId == msg.formation_id);
            if (formation != null && formation.state != 0)
            {
                c.World.FleetOf(c.role.role_id).alertFormationId = formation.formationId;
            }
            c.Send(Formations(c.World, c.role));
        }

        /// <summary>
        /// Sets the ships of the named grids: the grid's ships go back to the barracks, then the new
        /// ones come out of it. Refused as a whole when the barracks lack ships or a slot would hold
        /// more than a sixth of what the carrier commands.
        /// </summary>
        public static void SetShips(Connection c, C2SForMationWarShip msg)
        {
            RoleFleet fleet = c.World.FleetOf(c.role.role_id);
            S2CWarShipFormation formation = c.World.CityOf(c.role).formations.Find(f => f.formationId == msg.formation_id);
            if (formation == null)
            {
                return;
            }
            S2CAirCraftCarrier cv = fleet.carriers.Find(a => a.produceId == formation.airCraft);
            int slot = SlotCapacity(cv);
            Dictionary<int, int> free = new Dictionary<int, int>();
            foreach (S2CTroopInfo t in fleet.troops)
            {
                free[t.id] = t.count;
            }
            foreach (C2SFormationWarshipArrange a in msg.ships)
            {
                S2CGridWarShip old = formation.ship.Find(g => g.gridId == a.gridId);
                if (old != null)
                {
                    free[old.warShipId] = (free.ContainsKey(old.warShipId) ? free[old.warShipId] : 0) + old.num;
                }
            }
            int refused = 0;
            foreach (C2SFormationWarshipArrange a in msg.ships)
            {
                if (a.num <= 0)
                {
                    continue;
                }
                if (cv == null)
                {
                    refused = NoCarrier;
                }
                else if (a.num > slot)
                {
                    refused = SlotFull;
                }
                else if (!free.ContainsKey(a.warshipId) || free[a.warshipId] < a.num)
                {
                    refused = ShipsNotEnough;
                }
                else
                {
                    free[a.warshipId] -= a.num;
                }
            }
            if (refused != 0)
            {
                c.Send(new S2CError { text_id = refused });
                c.Send(formation);
                return;
            }
            S2CBarrackTroops changed = new S2CBarrackTroops();
            foreach (KeyValuePair<int, int> f in free)
            {
                S2CTroopInfo troop = fleet.Troop(f.Key);
                if (troop.count != f.Value)
                {
                    troop.count = f.Value;
                    changed.troops.Add(new S2CTroopInfo { id = troop.id, count = troop.count });
                }
            }
            foreach (C2SFormationWarshipArrange a in msg.ships)
            {
                formation.ship.RemoveAll(g => g.gridId == a.gridId);
                if (a.num > 0)
                {
                    formation.ship.Add(new S2CGridWarShip { gridId = a.gridId, warShipId = a.warshipId, num = a.num });
                }
            }
            c.Send(changed);
            c.Send(formation);
        }

        /// <summary>
        /// Fills each slot of the formation that holds ships up to the slot's capacity with ships of
        /// its type from the barracks.
        /// </summary>
        public static void AutoAdd(Connection c, C2SAutoAddFormation msg)
        {
            RoleFleet fleet = c.World.FleetOf(c.role.role_id);
            S2CWarShipFormation formation = c.World.CityOf(c.role).formations.Find(f => f.formationId == msg.formation_id);
            if (formation == null)
            {
                return;
            }
            int slot = SlotCapacity(fleet.carriers.Find(a => a.produceId == formation.airCraft));
            S2CBarrackTroops changed = new S2CBarrackTroops();
            foreach (S2CGridWarShip g in formation.ship)
            {
                S2CTroopInfo troop = fleet.Troop(g.warShipId);
                int add = Math.Min(Math.Max(slot - g.num, 0), troop.count);
                if (add > 0)
                {
                    g.num += add;
                    troop.count -= add;
                    changed.troops.RemoveAll(t => t.id == troop.id);
                    changed.troops.Add(new S2CTroopInfo { id = troop.id, count = troop.count });
                }
            }
            c.Send(changed);
            c.Send(formation);
        }

        /// <summary>Takes every ship of the formation back to the barracks.</summary>
        public static void AutoCut(Connection c, C2SAutoCutFormation msg)
        {
            RoleFleet fleet = c.World.FleetOf(c.role.role_id);
            S2CWarShipFormation formation = c.World.CityOf(c.role).formations.Find(f => f.formationId == msg.formation_id);
            if (formation == null)
            {
                return;
            }
            S2CBarrackTroops changed = new S2CBarrackTroops();
            foreach (S2CGridWarShip g in formation.ship)
            {
                S2CTroopInfo troop = fleet.Troop(g.warShipId);
                troop.count += g.num;
                changed.troops.RemoveAll(t => t.id == troop.id);
                changed.troops.Add(new S2CTroopInfo { id = troop.id, count = troop.count });
            }
            formation.ship.Clear();
            c.Send(changed);
            c.Send(formation);
        }

        /// <summary>
        /// Puts the carrier (produceId; -1 none) in the formation. A carrier taken from another
        /// formation leaves that one this formation's old carrier (or none). A formation without a
        /// carrier is state 0 and its ships go back to the barracks; one with a carrier takes the
        /// carrier's state. A free carrier (state 0) that joins a formation is in port (1); one in port
        /// that leaves every formation is free again.
        /// </summary>
        public static void SetCarrier(Connection c, C2SForMationAircraftCarrier msg)
        {
            RoleFleet fleet = c.World.FleetOf(c.role.role_id);
            S2CWarShipFormation formation = c.World.CityOf(c.role).formations.Find(f => f.formationId == msg.formation_id);
            if (formation == null)
            {
                return;
            }
            S2CAirCraftCarrier cv = fleet.carriers.Find(a => a.produceId == msg.carrier_id);
            if (msg.carrier_id > 0 && cv == null)
            {
                return;
            }
            S2CAirCraftCarrier old = fleet.carriers.Find(a => a.produceId == formation.airCraft);
            List<S2CWarShipFormation> changed = new List<S2CWarShipFormation> { formation };
            if (cv != null && cv.formationId != 0 && cv.formationId != formation.formationId)
            {
                S2CWarShipFormation other = c.World.CityOf(c.role).formations.Find(f => f.formationId == cv.formationId);
                if (other != null)
                {
                    Assign(fleet, other, old);
                    changed.Add(other);
                }
            }
            else if (old != null)
            {
                old.formationId = 0;
                if (old.state == 1)
                {
                    old.state = 0;
                }
            }
            Assign(fleet, formation, cv);
            if (old != null)
            {
                c.Send(old);
            }
            if (cv != null)
            {
                c.Send(cv);
            }
            c.Send(new S2CBarrackTroops { troops = fleet.troops.ConvertAll(t => new S2CTroopInfo { id = t.id, count = t.count }) });
            foreach (S2CWarShipFormation f in changed)
            {
                c.Send(f);
            }
        }

        static void Assign(RoleFleet fleet, S2CWarShipFormation formation, S2CAirCraftCarrier cv)
        {
            formation.airCraft = cv == null ? 0 : cv.produceId;
            if (cv == null)
            {
                formation.state = 0;
                foreach (S2CGridWarShip g in formation.ship)
                {
                    fleet.Troop(g.warShipId).count += g.num;
                }
                formation.ship.Clear();
                return;
            }
            cv.formationId = formation.formationId;
            if (cv.state == 0)
            {
                cv.state = 1;
            }
            formation.state = cv.state;
        }

        /// <summary>
        /// The ships one slot of the carrier's formation holds: a sixth of six times its command
        /// (CVData Command, plus Command_Up a level past the first, plus its own command boost 119),
        /// raised by its own percentage boost 54 in ten-thousandths; 0 without a carrier.
        /// </summary>
        public static int SlotCapacity(S2CAirCraftCarrier cv)
        {
            Dictionary<string, string> row = cv == null ? null : Tables.Row("CVData", cv.infoId);
            if (row == null)
            {
                return 0;
            }
            int command = Tables.Int(row, "Command") + Tables.Int(row, "Command_Up") * (cv.level - 1) + Boost(row, 119);
            return command * (10000 + Boost(row, 54)) / 10000 * 6 / 6;
        }

        static int Boost(Dictionary<string, string> row, int id)
        {
            int value = 0;
            for (int k = 1; k <= 3; k++)
            {
                if (Tables.Int(row, "SpecialBoostID_" + k) == id)
                {
                    value += Tables.Int(row, "SpecialBoostVal_" + k);
                }
            }
            return value;
        }
    }
}
