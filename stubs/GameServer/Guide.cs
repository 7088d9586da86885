// Stand-in for the game's login and game server: the freshman guide's progress of each role.
using System.Collections.Generic;
using net_pb;

namespace GameServer
{
    public static class Guide
    {
        /// <summary>Sent on entering the game: the step that each guide of the role reached (-1 done).</summary>
        public static void Enter(Connection c, Role role)
        {
            S2CNewGuide answer = new S2CNewGuide();
            foreach (KeyValuePair<int, int> guide in StepsOf(c.World, role))
            {
                answer.guides.Add(new PBIntKeyValue { key = guide.Key, value = guide.Value });
            }
            c.Send(answer);
        }

        /// <summary>
        /// Keeps the step that a guide reached (-1 done; a done guide stays done). A guide id of -1 marks
        /// a step of the first minutes alone and is not kept.
        /// </summary>
        public static void AddNewGuide(Connection c, C2SAddNewGuide msg)
        {
            if (c.role == null || msg.guide_id <= 0)
            {
                return;
            }
            Dictionary<int, int> steps = StepsOf(c.World, c.role);
            int step;
            if (steps.TryGetValue(msg.guide_id, out step) && step == -1)
            {
                return;
            }
            steps[msg.guide_id] = msg.step;
        }

        static Dictionary<int, int> StepsOf(World world, Role role)
        {
            Dictionary<int, int> steps;
            if (!world.guides.TryGetValue(role.role_id, out steps))
            {
                steps = new Dictionary<int, int>();
                world.guides[role.role_id] = steps;
            }
            return steps;
        }
    }
}
