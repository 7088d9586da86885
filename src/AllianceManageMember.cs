using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// Picks the member that a leader's action applies to: transferring the lead (2), promoting (1),
/// demoting (0) or removing (-1). It lists the other members of the player's alliance, one row a
/// member from RowTemplate (Name and Rank labels).
/// </summary>
public class AllianceManageMember : MonoBehaviour
{
    public UIGrid MemberGrid;
    public GameObject RowTemplate;

    public int Mode;
    public List<PBAllianceMember> Members = new List<PBAllianceMember>();

    public void InitAllianceManageMember(int mode)
    {
        Mode = mode;
        Members.Clear();
        foreach (PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (member.role_id != Singleton<Game>.Instance.RoleId)
            {
                Members.Add(member);
            }
        }
        NGUITools.ClearChildren(MemberGrid.transform);
        foreach (PBAllianceMember member in Members)
        {
            GameObject row = NGUITools.AddChild(MemberGrid.gameObject, RowTemplate);
            row.SetActive(true);
            row.transform.Find("Name").GetComponent<UILabel>().text = member.role_name;
            row.transform.Find("Rank").GetComponent<UILabel>().text = member.rank.ToString();
        }
        MemberGrid.Reposition();
    }
}
