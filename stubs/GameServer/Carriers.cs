// Stand-in for the game's login and game server: the carrier base's requests (repair, sell, claim, buy) on the role's carriers.
using System;
using System.Collections.Generic;
using net_pb;

namespace GameServer
{
    public static class Carriers
    {
        /// <summary>The Text id of a sale of a carrier that is in a formation, at sea or under repair.</summary>
        public const int NotIdle = -120008;
        /// <summary>The Text id of a sale of the role's only carrier.</summary>
        public const int OnlyCarrier = -120006;
        /// <summary>The Text id of a carrier asked for without enough of its pieces.</summary>
        public const int PiecesShort = -19304;

        /// <summary>The deck slots of a carrier (grids 1 to 3).</summary>
        const int DeckSlots = 3;

        /// <summary>Gives the carrier its deck slots, empty, so that it is sent with every slot, filled or not.</summary>
        public static S2CAirCraftCarrier Deck(S2CAirCraftCarrier cv)
        {
            for (int grid = 1; grid <= DeckSlots; grid++)
            {
                cv.battlePlane.Add(new PBIntPlaneInfo { gridId = grid });
            }
            return cv;
        }

        /// <summary>The full health of a carrier: CV_HP + CV_HP_Up * (level - 1) of its CVData row.</summary>
        public static int MaxHp(S2CAirCraftCarrier cv)
        {
            var row = Tables.Row("CVData", cv.infoId);
            return Tables.Int(row, "CV_HP") + Tables.Int(row, "CV_HP_Up") * (cv.level - 1);
        }

        /// <summary>
        /// Sets the seconds of repair left from the health missing, at GameConfig 73's Arg1 health a
        /// second; -1 when the carrier is whole.
        /// </summary>
        public static void SetRepairTime(S2CAirCraftCarrier cv)
        {
            int missing = MaxHp(cv) - cv.currentHp;
            int rate = Math.Max(1, Tables.Int(Tables.Row("GameConfig", 73), "Arg1"));
            cv.needTime = missing > 0 ? (missing + rate - 1) / rate : -1;
        }

        /// <summary>
        /// The carrier's skill points left: CVLevel's SkillPoint_quality at its level less the levels
        /// its skills have.
        /// </summary>
        public static void SetSkillPoints(RoleFleet fleet, S2CAirCraftCarrier cv)
        {
            int quality = Tables.Int(Tables.Row("CVData", cv.infoId), "CVQuality");
            int points = Tables.Int(Tables.Row("CVLevel", cv.level), "SkillPoint_" + quality);
            List<PBIntKeyValue> skills;
            if (fleet.skills.TryGetValue(cv.produceId, out skills))
            {
                foreach (PBIntKeyValue skill in skills)
                {
                    points -= skill.value;
                }
            }
            cv.skillPoint = Math.Max(0, points);
        }

        /// <summary>
        /// Adds experience to the carrier: each time it holds its level's need (CVLevel Exp_quality at
        /// the level), the need is spent and the carrier rises a level; its skill points follow.
        /// </summary>
        public static void AddExp(RoleFleet fleet, S2CAirCraftCarrier cv, long exp)
        {
            string column = "Exp_" + Tables.Int(Tables.Row("CVData", cv.infoId), "CVQuality");
            cv.exp += exp;
            for (int need = Tables.Int(Tables.Row("CVLevel", cv.level), column); need > 0 && cv.exp >= need; need = Tables.Int(Tables.Row("CVLevel", cv.level), column))
            {
                cv.exp -= need;
                cv.level++;
            }
            SetSkillPoints(fleet, cv);
        }

        /// <summary>The item type of a carrier's experience item (its Arg1 the experience one gives).</summary>
        const int ExpItemType = 801;

        /// <summary>
        /// Uses num of an experience item on the carrier: they leave the bag and the carrier gains
        /// their experience (AddExp); the bag's new count and the carrier go to the client. Refused
        /// when the role holds fewer or the item gives no carrier experience.
        /// </summary>
        public static void UseExpItem(Connection c, C2SExpItemUSe msg)
        {
            RoleFleet fleet = c.World.FleetOf(c.role.role_id);
            S2CAirCraftCarrier cv = fleet.carriers.Find(a => a.produceId == msg.carrier_id);
            RoleCity city = c.World.CityOf(c.role);
            PBItem owned = city.items.Find(i => i.item_id == msg.item_id);
            ItemTable item = ItemTable.Find(msg.item_id);
            if (cv == null)
            {
                return;
            }
            if (item == null || item.type != ExpItemType)
            {
                c.Send(new S2CError { text_id = Items.ItemNoEffect });
                return;
            }
            if (msg.num <= 0 || owned == null || owned.num < msg.num)
            {
                c.Send(new S2CError { text_id = Items.ItemNotEnough });
                return;
            }
            owned.num -= msg.num;
            city.items.RemoveAll(i => i.num <= 0);
            AddExp(fleet, cv, (long)item.arg1 * msg.num);
            Items.SendItem(c, city, msg.item_id);
            c.Send(cv);
        }

        /// <summary>Sends the carrier's skills; a carrier with none yet has each of the CVSkill table's at level 0.</summary>
        public static void SendSkills(Connection c, RoleFleet fleet, S2CAirCraftCarrier cv)
        {
            List<PBIntKeyValue> skills;
            if (!fleet.skills.TryGetValue(cv.produceId, out skills))
            {
                skills = fleet.skills[cv.produceId] = Tables.Load("CVSkill").ConvertAll(r => new PBIntKeyValue { key = int.Parse(r[""]) });
            }
            S2CCVSkills msg = new S2CCVSkills { produceId = cv.produceId };
            msg.skills.AddRange(skills);
            c.Send(msg);
        }

        /// <summary>The carrier pieces the role holds.</summary>
        public static void SendPieces(Connection c, RoleFleet fleet)
        {
            S2CCVPieces msg = new S2CCVPieces();
            foreach (PBIntKeyValue piece in fleet.pieces)
            {
                msg.pieces.Add(new PBIntKeyValue { key = piece.key, value = piece.value });
            }
            c.Send(msg);
        }

        /// <summary>
        /// Makes a carrier of the CVData id from CVPieceNum of its pieces (CVPieceID): the pieces
        /// are spent and a new carrier at level 1, whole and in no formation, joins the fleet.
        /// Refused when the pieces are short.
        /// </summary>
        public static void Exchange(Connection c, C2SExchangeCV msg)
        {
            RoleFleet fleet = c.World.FleetOf(c.role.role_id);
            var row = Tables.Row("CVData", msg.info_id);
            if (row == null)
            {
                return;
            }
            int pieceId = Tables.Int(row, "CVPieceID");
            int need = Tables.Int(row, "CVPieceNum");
            PBIntKeyValue held = fleet.pieces.Find(p => p.key == pieceId);
            if (held == null || held.value < need)
            {
                c.Send(new S2CError { text_id = PiecesShort });
                SendPieces(c, fleet);
                return;
            }
            held.value -= need;
            SendPieces(c, fleet);
            Join(c, fleet, msg.info_id);
        }

        /// <summary>
        /// A new carrier of the CVData id, at level 1, whole and in no formation, joins the fleet; it
        /// goes to the client with the S2CGetCV that tells of it.
        /// </summary>
        static void Join(Connection c, RoleFleet fleet, int infoId)
        {
            int produceId = 1;
            foreach (S2CAirCraftCarrier other in fleet.carriers)
            {
                produceId = Math.Max(produceId, other.produceId + 1);
            }
            S2CAirCraftCarrier cv = new S2CAirCraftCarrier { produceId = produceId, infoId = infoId, level = 1, state = 0, formationId = 0 };
            cv.currentHp = MaxHp(cv);
            cv.needTime = -1;
            SetSkillPoints(fleet, cv);
            fleet.carriers.Add(Deck(cv));
            c.Send(cv);
            SendSkills(c, fleet, cv);
            c.Send(new S2CGetCV { info_id = infoId });
        }

        /// <summary>
        /// Claims a carrier of the CVData id (BuyWay 1) for nothing: the claim after n claims made is
        /// allowed while n is below GetNum and the base (lot 1) is at least at the n-th level of
        /// BaseLevel; a new carrier joins the fleet (Join). The claims made are answered either way.
        /// </summary>
        public static void Claim(Connection c, C2SGetCV msg)
        {
            RoleFleet fleet = c.World.FleetOf(c.role.role_id);
            var row = Tables.Row("CVData", msg.info_id);
            if (row == null)
            {
                return;
            }
            PBIntKeyValue claims = fleet.claims.Find(k => k.key == msg.info_id);
            if (claims == null)
            {
                claims = new PBIntKeyValue { key = msg.info_id };
                fleet.claims.Add(claims);
            }
            int baseLevel = c.World.CityOf(c.role).buildings.Find(b => b.id == 1).level;
            bool allowed = Tables.Int(row, "BuyWay") == 1 && claims.value < Tables.Int(row, "GetNum")
                && baseLevel >= int.Parse(row["BaseLevel"].Split(',')[claims.value]);
            if (allowed)
            {
                claims.value++;
            }
            c.Send(new S2CCVReveice { info_id = msg.info_id, num = claims.value });
            if (allowed)
            {
                Join(c, fleet, msg.info_id);
            }
        }

        /// <summary>
        /// Buys a carrier of the CVData id (BuyWay 1) for its Price in gold: a new carrier joins the
        /// fleet (Join). Refused when the gold is short.
        /// </summary>
        public static void Buy(Connection c, C2SBuyCV msg)
        {
            var row = Tables.Row("CVData", msg.info_id);
            if (row == null || Tables.Int(row, "BuyWay") != 1)
            {
                return;
            }
            RoleCity city = c.World.CityOf(c.role);
            int price = Tables.Int(row, "Price");
            if (price > city.gold)
            {
                c.Send(new S2CError { text_id = Items.GoldNotEnough });
                return;
            }
            city.gold -= price;
            c.Send(City.RoleInfo(c.World, c.role));
            Join(c, c.World.FleetOf(c.role.role_id), msg.info_id);
        }

        /// <summary>The item that resets a carrier's skills (CVSkillPanel offers it).</summary>
        const int SkillResetItem = 14;

        /// <summary>
        /// Puts the carrier's skills back to level 0 and returns their points, for one skill-reset
        /// item; without one, the item is bought with gold and used at once (refused when the gold
        /// is short), so the bag's count does not change.
        /// </summary>
        public static void ResetSkills(Connection c, C2SResetCVSkill msg)
        {
            RoleFleet fleet = c.World.FleetOf(c.role.role_id);
            S2CAirCraftCarrier cv = fleet.carriers.Find(a => a.produceId == msg.carrier_id);
            RoleCity city = c.World.CityOf(c.role);
            if (cv == null)
            {
                return;
            }
            PBItem item = city.items.Find(i => i.item_id == SkillResetItem && i.num > 0);
            int refused = item == null ? Items.Pay(city, SkillResetItem) : 0;
            if (refused != 0)
            {
                c.Send(new S2CError { text_id = refused });
                return;
            }
            city.items.Find(i => i.item_id == SkillResetItem && i.num > 0).num--;
            if (item != null)
            {
                Items.SendItem(c, city, SkillResetItem);
            }
            List<PBIntKeyValue> skills;
            if (fleet.skills.TryGetValue(cv.produceId, out skills))
            {
                skills.ForEach(s => s.value = 0);
            }
            SetSkillPoints(fleet, cv);
            c.Send(City.RoleInfo(c.World, c.role));
            c.Send(cv);
            SendSkills(c, fleet, cv);
            c.Send(new S2CResetCVSkill { carrier_id = cv.produceId });
        }

        /// <summary>
        /// Puts a plane of the hangar (plane_id its produce id; 0 none) on a deck slot of the
        /// carrier. A plane already on a deck leaves it first; every carrier changed is sent. A plane
        /// on a deck is out of the hangar (the bag's plane items): the plane put on leaves it, the one
        /// it replaces goes back.
        /// </summary>
        public static void ArrangePlane(Connection c, C2SArrangePlane msg)
        {
            RoleFleet fleet = c.World.FleetOf(c.role.role_id);
            S2CAirCraftCarrier cv = fleet.carriers.Find(a => a.produceId == msg.carrier_id);
            PBPlaneInfo plane = fleet.planes.Find(p => p.produce_id == msg.plane_id);
            if (cv == null || (msg.plane_id != 0 && plane == null))
            {
                return;
            }
            List<S2CAirCraftCarrier> changed = new List<S2CAirCraftCarrier>();
            if (plane != null)
            {
                foreach (S2CAirCraftCarrier other in fleet.carriers)
                {
                    foreach (PBIntPlaneInfo slot in other.battlePlane)
                    {
                        if (slot.info != null && slot.info.produce_id == plane.produce_id)
                        {
                            slot.info = null;
                            if (!changed.Contains(other))
                            {
                                changed.Add(other);
                            }
                        }
                    }
                }
            }
            PBIntPlaneInfo grid = cv.battlePlane.Find(g => g.gridId == msg.grid_id);
            if (grid == null)
            {
                grid = new PBIntPlaneInfo { gridId = msg.grid_id };
                cv.battlePlane.Add(grid);
            }
            RoleCity city = c.World.CityOf(c.role);
            S2CItemUpdate hangar = new S2CItemUpdate();
            if (grid.info != null && grid.info != plane)
            {
                city.items.Add(new PBItem { item_id = grid.info.produce_id, num = 1, plane = grid.info });
                hangar.items.Add(new PBItem { item_id = grid.info.produce_id, num = 1, plane = grid.info });
            }
            if (plane != null && city.items.RemoveAll(i => i.plane == plane) > 0)
            {
                hangar.items.Add(new PBItem { item_id = plane.produce_id, num = 0, plane = plane });
            }
            c.Send(hangar);
            grid.info = plane;
            changed.Remove(cv);
            changed.Add(cv);
            foreach (S2CAirCraftCarrier one in changed)
            {
                c.Send(one);
            }
        }

        /// <summary>The skills researched in the research lab.</summary>
        public static void SendAcademy(Connection c, RoleFleet fleet)
        {
            S2CAcademySkills msg = new S2CAcademySkills();
            foreach (PBIntKeyValue skill in fleet.academy)
            {
                msg.skills.Add(new PBIntKeyValue { key = skill.key, value = skill.value });
            }
            c.Send(msg);
        }

        /// <summary>
        /// Repairs a carrier at once for GameConfig 73's Arg2 gold a started minute of the repair
        /// left (one minute at least); refused when the gold is short.
        /// </summary>
        public static void Cure(Connection c, C2SCureByMoney msg)
        {
            S2CAirCraftCarrier cv = c.World.FleetOf(c.role.role_id).carriers.Find(a => a.produceId == msg.carrier_id);
            if (cv == null)
            {
                return;
            }
            SetRepairTime(cv);
            if (cv.needTime < 0)
            {
                c.Send(cv);
                return;
            }
            int minutes = (int)((cv.needTime + 59) / 60);
            long cost = (long)Math.Max(1, minutes) * Tables.Int(Tables.Row("GameConfig", 73), "Arg2");
            RoleCity city = c.World.CityOf(c.role);
            if (cost > city.gold)
            {
                c.Send(new S2CError { text_id = Items.GoldNotEnough });
                return;
            }
            city.gold -= cost;
            cv.currentHp = MaxHp(cv);
            cv.needTime = -1;
            if (cv.state == 3)
            {
                cv.state = cv.formationId > 0 ? 1 : 0;
            }
            c.Send(City.RoleInfo(c.World, c.role));
            c.Send(cv);
        }

        /// <summary>
        /// Sells a carrier that is in no formation and idle (state 0) for its CVData CVSale gold; the
        /// carrier is gone.
        /// </summary>
        public static void Sell(Connection c, C2SSellCV msg)
        {
            RoleFleet fleet = c.World.FleetOf(c.role.role_id);
            S2CAirCraftCarrier cv = fleet.carriers.Find(a => a.produceId == msg.carrier_id);
            if (cv == null)
            {
                return;
            }
            if (fleet.carriers.Count == 1)
            {
                c.Send(new S2CError { text_id = OnlyCarrier });
                return;
            }
            if (cv.state != 0 || cv.formationId > 0)
            {
                c.Send(new S2CError { text_id = NotIdle });
                return;
            }
            fleet.carriers.Remove(cv);
            RoleCity city = c.World.CityOf(c.role);
            city.gold += Tables.Int(Tables.Row("CVData", cv.infoId), "CVSale");
            c.Send(City.RoleInfo(c.World, c.role));
            c.Send(new S2CAirCraftCarrierDelete { produceId = cv.produceId });
        }
    }
}
