// Stand-in for the game's login and game server: a role's warships in the barracks, its formations, carriers and planes.
using System.Collections.Generic;
using net_pb;

namespace GameServer
{
    public class RoleFleet
    {
        /// <summary>The warships in the barracks by Ship id; a type listed (even at 0) is unlocked.</summary>
        public List<S2CTroopInfo> troops = new List<S2CTroopInfo>();
        /// <summary>The formation that guards the base.</summary>
        public int alertFormationId;
        /// <summary>The carriers, each known by its produceId.</summary>
        public List<S2CAirCraftCarrier> carriers = new List<S2CAirCraftCarrier>();
        /// <summary>Each carrier's skills by produceId: key the CVSkill id, value its level.</summary>
        public Dictionary<int, List<PBIntKeyValue>> skills = new Dictionary<int, List<PBIntKeyValue>>();
        /// <summary>The carrier pieces held: key the piece id, value the count.</summary>
        public List<PBIntKeyValue> pieces = new List<PBIntKeyValue>();
        /// <summary>The carriers claimed from the research list: key the CVData id, value the claims made.</summary>
        public List<PBIntKeyValue> claims = new List<PBIntKeyValue>();
        /// <summary>The planes of the hangar, each known by its produce_id; a plane on a carrier's deck stays here too.</summary>
        public List<PBPlaneInfo> planes = new List<PBPlaneInfo>();
        /// <summary>The plane the aircraft factory made, waiting to be claimed (opt 0: none).</summary>
        public PBHavePlaneInfo made = new PBHavePlaneInfo();
        /// <summary>The research lab's skills researched: key the SkillType id, value its level.</summary>
        public List<PBIntKeyValue> academy = new List<PBIntKeyValue>();

        /// <summary>The barracks' entry of the ship, made (at 0) when there is none.</summary>
        public S2CTroopInfo Troop(int shipId)
        {
            S2CTroopInfo troop = troops.Find(t => t.id == shipId);
            if (troop == null)
            {
                troop = new S2CTroopInfo { id = shipId };
                troops.Add(troop);
            }
            return troop;
        }
    }
}
