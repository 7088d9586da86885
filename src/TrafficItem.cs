using net_pb;
using UnityEngine;

/// <summary>
/// The transport list of the artillery dock: the alliance members' requests for resources, one
/// row each (from RowTemplate: Name, Helped and Time labels), with the member's name, how many
/// have helped and the time left.
/// </summary>
public class TrafficItem : MonoBehaviour
{
    public UIGrid RequestGrid;
    public GameObject RowTemplate;

    public void InitAllianceResourceHelp()
    {
        NGUITools.ClearChildren(RequestGrid.transform);
        long now = Game.GetServerTimeMs() / 1000;
        foreach (PBAllianceResHelperOpt request in Game.AlliancesMgr.AllianceResOptInfoList)
        {
            GameObject row = NGUITools.AddChild(RequestGrid.gameObject, RowTemplate);
            row.SetActive(true);
            row.transform.Find("Name").GetComponent<UILabel>().text = MemberName(request.roleId);
            row.transform.Find("Helped").GetComponent<UILabel>().text = request.helpedRoles.Count.ToString();
            long left = request.endTime - now;
            row.transform.Find("Time").GetComponent<UILabel>().text = ((int)(left < 0 ? 0 : left)).ToSmartTimeFormatString();
        }
        RequestGrid.Reposition();
    }

    private static string MemberName(long roleId)
    {
        if (Game.AlliancesMgr.AllianceState)
        {
            foreach (PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
            {
                if (member.role_id == roleId)
                {
                    return member.role_name;
                }
            }
        }
        return roleId.ToString();
    }
}
