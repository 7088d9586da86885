// Stand-in for the game's login and game server: a city's defence as its allies see it, and the fleets that alliance members keep stationed at each other's cities.
using System.Collections.Generic;
using net_pb;

namespace GameServer
{
    public class AllianceArmies
    {
        const int Defense = 19;     // MarchType.MARCH_TYPE_DEFENSE
        const int Stationed = 11;   // MarchState.MARCH_STATE_STATIONED
        const int HallOfWar = 16;   // the Building table's hall of war

        /// <summary>A fleet stationed at an ally's city: its id, the city's role, the sending role and its ships.</summary>
        public class Reinforcement
        {
            public int id;
            public long city;
            public long sender;
            public int shipId;
            public int count;
        }

        public List<Reinforcement> reinforcements = new List<Reinforcement>();

        /// <summary>reinforce &lt;id&gt; &lt;city's role&gt; &lt;sending role&gt; &lt;Ship id&gt; &lt;count&gt;</summary>
        public void Load(string[] f)
        {
            reinforcements.Add(new Reinforcement { id = int.Parse(f[1]), city = long.Parse(f[2]), sender = long.Parse(f[3]), shipId = int.Parse(f[4]), count = int.Parse(f[5]) });
        }

        /// <summary>
        /// The defence of a player's city: the carrier of the formation that guards it (else its first
        /// carrier), its tile, and the room it has for reinforcements in each of six fleet slots (its hall
        /// of war's rally capacity shared among them; none without a hall of war). Then the marches that
        /// allies keep stationed there.
        /// </summary>
        public static void Detail(Connection c, C2SAllianceReinforceDetail msg)
        {
            if (c.role == null)
            {
                return;
            }
            World world = c.World;
            Role target = world.roles.Find(r => r.role_id == msg.role_id);
            if (target == null)
            {
                return;
            }
            RoleCity city = world.CityOf(target);
            RoleFleet fleet = world.FleetOf(target.role_id);
            S2CWarShipFormation guard = city.formations.Find(f => f.formationId == fleet.alertFormationId);
            S2CAirCraftCarrier carrier = guard == null ? null : fleet.carriers.Find(cv => cv.produceId == guard.airCraft);
            if (carrier == null && fleet.carriers.Count > 0)
            {
                carrier = fleet.carriers[0];
            }
            S2CBuildingInfo hall = city.buildings.Find(b => b.type == HallOfWar);
            int capacity = hall == null ? 0 : Tables.Int(Tables.Row("HallofWarUP", hall.level), "RallyCapacity") / 6;
            c.Send(new S2CDefendWarshipFormation
            {
                aircraftCarrier = carrier ?? new S2CAirCraftCarrier(),
                defendPoint = new PBPoint { x = city.point.x, y = city.point.y },
                reinforceCapacity = capacity,
                prepareCapacity = 0,
            });

            S2CEmbassyReinforces marches = new S2CEmbassyReinforces();
            foreach (Reinforcement r in world.allianceArmies.reinforcements)
            {
                if (r.city != target.role_id)
                {
                    continue;
                }
                Role sender = world.roles.Find(x => x.role_id == r.sender);
                PBAlliance alliance = world.allianceState.AllianceOf(world, r.sender);
                PBPoint from = sender == null ? new PBPoint() : world.CityOf(sender).point;
                marches.marches.Add(new PBMarchInfo
                {
                    marchId = r.id,
                    roleId = r.sender,
                    heroName = sender == null ? string.Empty : sender.name,
                    originAllianceTag = alliance == null ? string.Empty : alliance.tag,
                    origin = new PBPoint { x = from.x, y = from.y },
                    target = new PBPoint { x = city.point.x, y = city.point.y },
                    marchType = Defense,
                    state = Stationed,
                    getCount = r.count,
                });
            }
            c.Send(marches);
        }
    }
}
