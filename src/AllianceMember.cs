using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// The member list of an alliance: the leader, the member count, and one row a member (from
/// RowTemplate, a row with Name, Rank and Power labels), highest rank first.
/// </summary>
public class AllianceMember : MonoBehaviour
{
    public UILabel LeaderLab;
    public UILabel CountLab;
    public UIGrid MemberGrid;
    public GameObject RowTemplate;

    public List<PBAllianceMember> Members = new List<PBAllianceMember>();
    /// <summary>
    /// True for the player's own alliance, false for another one looked at.
    /// </summary>
    public bool IsOwnAlliance;
    /// <summary>
    /// The leader's role id; 0 when the list names none.
    /// </summary>
    public long LeaderId;

    public void InitMemberList(List<PBAllianceMember> members, long leaderId = 0, string leaderName = "", bool isOwnAlliance = true)
    {
        IsOwnAlliance = isOwnAlliance;
        LeaderId = leaderId;
        Members = new List<PBAllianceMember>(members);
        // Highest rank first (the leader), strongest first within a rank.
        AllianceSummaryStatsSort sort = new AllianceSummaryStatsSort();
        Members.Sort((a, b) => sort.RankCompare(a, b) != 0 ? sort.RankCompare(a, b) : -sort.PowerCompare(a, b));
        if (leaderName == string.Empty)
        {
            // Without a leader given, the member of the highest rank leads.
            PBAllianceMember leader = null;
            foreach (PBAllianceMember member in Members)
            {
                if (leader == null || member.rank > leader.rank)
                {
                    leader = member;
                }
            }
            leaderName = leader == null ? string.Empty : leader.role_name;
        }
        LeaderLab.text = leaderName;
        CountLab.text = Members.Count.ToString();
        NGUITools.ClearChildren(MemberGrid.transform);
        foreach (PBAllianceMember member in Members)
        {
            GameObject row = NGUITools.AddChild(MemberGrid.gameObject, RowTemplate);
            row.SetActive(true);
            row.transform.Find("Name").GetComponent<UILabel>().text = member.role_name;
            row.transform.Find("Rank").GetComponent<UILabel>().text = member.rank.ToString();
            row.transform.Find("Power").GetComponent<UILabel>().text = GameCoinUtil.ToQianFenHaoString(member.power);
        }
        MemberGrid.Reposition();
    }
}
