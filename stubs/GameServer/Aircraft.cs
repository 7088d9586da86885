// Stand-in for the game's login and game server: the aircraft factory — a plane made claimed, a plane raised a level with materials or to its next quality, computed from the role's hangar and the game's plane tables.
using System;
using System.Collections.Generic;
using net_pb;

namespace GameServer
{
    public static class Aircraft
    {
        /// <summary>The Text id of a level-up of a plane that is at its highest level.</summary>
        public const int PlaneLevelMax = -19207;

        /// <summary>
        /// Feeds the plane one set of the materials of its level (PlaneLevel by plane type and level)
        /// and the uranium the set costs; the set's experience (Material Exp times the count) raises
        /// the level each time it fills the level's bar (PlaneLevel Exp of the level times the plane's
        /// AirPlane PlaneLevel). Refused when the plane is at its highest level or the role lacks a
        /// material or the uranium. Answers the new counts, the plane, and the role's amounts.
        /// </summary>
        public static void LevelUp(Connection c, C2SPlaneLevelUp msg)
        {
            if (c.role == null)
            {
                return;
            }
            RoleCity city = c.World.CityOf(c.role);
            PBItem planeItem = city.items.Find(i => i.plane != null && i.plane.produce_id == msg.plane_id && i.num > 0);
            Dictionary<string, string> planeRow = planeItem == null ? null : Tables.Row("AirPlane", planeItem.plane.plane_id);
            if (planeRow == null)
            {
                c.Send(new S2CError { text_id = Items.ItemNoEffect });
                return;
            }
            PBPlaneInfo plane = planeItem.plane;
            int levelMax = Tables.Int(planeRow, "Level_Max");
            if (plane.level >= levelMax)
            {
                c.Send(new S2CError { text_id = PlaneLevelMax });
                return;
            }
            Dictionary<string, string> levelRow = LevelRow(Tables.Int(planeRow, "PlaneType"), plane.level);
            if (levelRow == null)
            {
                c.Send(new S2CError { text_id = Items.ItemNoEffect });
                return;
            }
            string[] materials = levelRow["Need_Material"].Split(',');
            string[] counts = levelRow["Material_Num"].Split(',');
            int uranium = Tables.Int(levelRow, "NeedUranium");
            for (int i = 0; i < materials.Length; i++)
            {
                PBItem owned = city.items.Find(it => it.plane == null && it.item_id == int.Parse(materials[i]));
                if (owned == null || owned.num < int.Parse(counts[i]))
                {
                    c.Send(new S2CError { text_id = Items.ItemNotEnough });
                    return;
                }
            }
            if (uranium > 0 && city.uranium < uranium)
            {
                c.Send(new S2CError { text_id = Items.ItemNotEnough });
                return;
            }

            S2CItemUpdate update = new S2CItemUpdate();
            long exp = 0;
            for (int i = 0; i < materials.Length; i++)
            {
                PBItem owned = city.items.Find(it => it.plane == null && it.item_id == int.Parse(materials[i]));
                owned.num -= int.Parse(counts[i]);
                exp += Tables.Int(Tables.Row("Material", owned.item_id), "Exp") * int.Parse(counts[i]);
                update.items.Add(new PBItem { item_id = owned.item_id, num = owned.num });
            }
            city.items.RemoveAll(it => it.plane == null && it.num <= 0);
            if (uranium > 0)
            {
                city.uranium -= uranium;
            }
            plane.exp += exp;
            int barPerLevel = Tables.Int(planeRow, "PlaneLevel");
            long bar = LevelExp(plane.level) * barPerLevel;
            while (bar > 0 && plane.exp >= bar && plane.level < levelMax)
            {
                plane.exp -= bar;
                plane.level++;
                bar = LevelExp(plane.level) * barPerLevel;
            }
            update.items.Add(new PBItem { item_id = planeItem.item_id, num = planeItem.num, plane = new PBPlaneInfo { produce_id = plane.produce_id, plane_id = plane.plane_id, level = plane.level, exp = plane.exp } });
            c.Send(City.RoleInfo(c.World, c.role));
            c.Send(update);
        }

        /// <summary>The queue type of a plane's quality raise (QueueTimeType.QUEUE_UPGRADE_ITEM).</summary>
        public const int QualityQueue = 16;

        /// <summary>
        /// Starts raising the plane to its next quality (AirPlane NextID): takes the item (Need_Item,
        /// Item_Num, a material) and the uranium (NeedUranium), and starts the raise queue (args: the
        /// plane's produce id) that lasts Need_Time seconds; when it ends the plane becomes the next
        /// one at its level. Refused when there is no next quality, a raise already runs, or the role
        /// lacks the item or the uranium.
        /// </summary>
        public static void QualityUp(Connection c, C2SPlaneQualityUp msg)
        {
            if (c.role == null)
            {
                return;
            }
            RoleCity city = c.World.CityOf(c.role);
            PBItem planeItem = city.items.Find(i => i.plane != null && i.plane.produce_id == msg.plane_id && i.num > 0);
            Dictionary<string, string> planeRow = planeItem == null ? null : Tables.Row("AirPlane", planeItem.plane.plane_id);
            if (planeRow == null || Tables.Int(planeRow, "NextID") <= 0 || city.queues.Exists(q => q.type == QualityQueue))
            {
                c.Send(new S2CError { text_id = Items.ItemNoEffect });
                return;
            }
            int needItem = Tables.Int(planeRow, "Need_Item");
            int needNum = Tables.Int(planeRow, "Item_Num");
            int uranium = Tables.Int(planeRow, "NeedUranium");
            PBItem owned = city.items.Find(it => it.plane == null && it.item_id == needItem);
            if (owned == null || owned.num < needNum || (uranium > 0 && city.uranium < uranium))
            {
                c.Send(new S2CError { text_id = Items.ItemNotEnough });
                return;
            }
            owned.num -= needNum;
            city.items.RemoveAll(it => it.plane == null && it.num <= 0);
            if (uranium > 0)
            {
                city.uranium -= uranium;
            }
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            long seconds = Math.Max(0, Tables.Int(planeRow, "Need_Time"));
            PBStrings args = new PBStrings();
            args.values.Add(planeItem.plane.produce_id.ToString());
            PBQueueTimeInfo queue = new PBQueueTimeInfo { type = QualityQueue, index = 1, args = args, beginTime = (int)now, endTime = (int)(now + seconds), finalTime = now + seconds };
            city.queues.Add(queue);
            S2CQueueTimes queues = new S2CQueueTimes();
            queues.queues.Add(queue);
            c.Send(queues);
            c.Send(City.RoleInfo(c.World, c.role));
            S2CItemUpdate update = new S2CItemUpdate();
            update.items.Add(new PBItem { item_id = owned.item_id, num = owned.num });
            c.Send(update);
        }

        /// <summary>Ends a quality raise whose time is up (Building's ticker calls it): the plane becomes its AirPlane NextID.</summary>
        public static void Finish(World world, long roleId, RoleCity city, PBQueueTimeInfo queue)
        {
            city.queues.Remove(queue);
            int produceId = int.Parse(queue.args.values[0]);
            PBItem planeItem = city.items.Find(i => i.plane != null && i.plane.produce_id == produceId);
            int next = planeItem == null ? 0 : Tables.Int(Tables.Row("AirPlane", planeItem.plane.plane_id), "NextID");
            if (next > 0)
            {
                planeItem.plane.plane_id = next;
            }
            Connection c = Building.OnlineConnection(world, roleId);
            if (c == null)
            {
                return;
            }
            c.Send(new S2CQueueTimeFinish { type = queue.type, index = queue.index });
            if (planeItem != null)
            {
                S2CItemUpdate update = new S2CItemUpdate();
                update.items.Add(new PBItem { item_id = planeItem.item_id, num = planeItem.num, plane = new PBPlaneInfo { produce_id = produceId, plane_id = planeItem.plane.plane_id, level = planeItem.plane.level, exp = planeItem.plane.exp } });
                c.Send(update);
            }
        }

        /// <summary>
        /// Claims the plane that the factory made (RoleFleet.made): it goes to the hangar and nothing
        /// waits any more. Answers the hangar's new plane and the plane making.
        /// </summary>
        public static void GetPlane(Connection c, C2SGetPlane msg)
        {
            RoleFleet fleet = c.World.FleetOf(c.role.role_id);
            PBHavePlaneInfo made = fleet.made;
            if (made.opt == 0)
            {
                return;
            }
            PBPlaneInfo plane = new PBPlaneInfo { produce_id = made.produce_id, plane_id = made.plane_id, level = made.level };
            PBItem item = new PBItem { item_id = plane.produce_id, num = 1, plane = plane };
            fleet.planes.Add(plane);
            c.World.CityOf(c.role).items.Add(item);
            fleet.made = new PBHavePlaneInfo();
            S2CItemUpdate update = new S2CItemUpdate();
            update.items.Add(item);
            c.Send(update);
            c.Send(new S2CGetPlane { planeInfo = fleet.made });
        }

        /// <summary>The PlaneLevel row of the plane type at the level (the last one when several).</summary>
        static Dictionary<string, string> LevelRow(int planeType, int level)
        {
            Dictionary<string, string> found = null;
            foreach (Dictionary<string, string> row in Tables.Load("PlaneLevel"))
            {
                if (Tables.Int(row, "PlaneType") == planeType && Tables.Int(row, "PlaneLevel") == level)
                {
                    found = row;
                }
            }
            return found;
        }

        /// <summary>The experience of a level's bar: PlaneLevel Exp of the first row of that level, as the client reads it.</summary>
        static int LevelExp(int level)
        {
            foreach (Dictionary<string, string> row in Tables.Load("PlaneLevel"))
            {
                if (Tables.Int(row, "PlaneLevel") == level)
                {
                    return Tables.Int(row, "Exp");
                }
            }
            return 0;
        }
    }
}
