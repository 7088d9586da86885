// Stand-in for the game's login and game server: the player's alliance (the player is in none) and the alliances to join.
using System;
using net_pb;

namespace GameServer
{
    public static class Alliance
    {
        /// <summary>A part of the player's alliance (members, gifts, helps, tower requests): empty, as the player is in none.</summary>
        public static void PartList(Connection c, C2SGetAlliacnePartList msg)
        {
            c.Send(new S2CAlliancePart { part = msg.part });
        }

        /// <summary>The alliances that the player can join: every alliance of the role's server.</summary>
        public static void List(Connection c, C2SAllianceList msg)
        {
            S2CAllianceList answer = new S2CAllianceList();
            if (c.role != null)
            {
                answer.alliances.AddRange(c.World.AlliancesOf(c.role.server_id));
            }
            c.Send(answer);
        }

        /// <summary>A search: the alliances of the role's server whose name holds the text or whose tag is it, any case.</summary>
        public static void Search(Connection c, C2SAllianceCancel msg)
        {
            S2CAllianceList answer = new S2CAllianceList();
            string text = msg.name == null ? string.Empty : msg.name.Trim();
            if (c.role != null && text.Length > 0)
            {
                foreach (PBAlliance a in c.World.AlliancesOf(c.role.server_id))
                {
                    if (a.name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0 || string.Equals(a.tag, text, StringComparison.OrdinalIgnoreCase))
                    {
                        answer.alliances.Add(a);
                    }
                }
            }
            c.Send(answer);
        }

        /// <summary>The alliances that the player applied to (type 1): none, as the world keeps no applications yet.</summary>
        public static void MyApplyList(Connection c, C2SAllianceGetMyApplyList msg)
        {
            c.Send(new S2CAllianceMyApplyList { type = 1 });
        }
    }
}
