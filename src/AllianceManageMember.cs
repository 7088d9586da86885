using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// Picks the member that a leader's action applies to: transferring the lead (2), promoting (1),
/// demoting (0) or removing (-1). It lists the other members of the player's alliance, one row a
/// member from RowTemplate (Name and Rank labels); a click on a row asks the server to do the
/// action to that member, and the list follows the alliance as it comes back.
/// </summary>
public class AllianceManageMember : MonoBehaviour
{
    public UIGrid MemberGrid;
    public GameObject RowTemplate;

    public int Mode;
    public List<PBAllianceMember> Members = new List<PBAllianceMember>();

    void OnEnable()
    {
        Singleton<Game>.Instance.AllianceChangeMember += Refresh;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.AllianceChangeMember -= Refresh;
    }

    void Refresh()
    {
        InitAllianceManageMember(Mode);
    }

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
            long roleId = member.role_id;
            UIEventListener.Get(row).onClick = delegate (GameObject go) { ClickMember(roleId); };
        }
        MemberGrid.Reposition();
    }

    /// <summary>
    /// The action of the mode on the member: 2 hands over the lead, 1 promotes, 0 demotes, -1 removes.
    /// </summary>
    void ClickMember(long roleId)
    {
        PBAllianceOptType opt;
        switch (Mode)
        {
            case 2:
                opt = PBAllianceOptType.ALLIANCE_OPT_TRANSFER;
                break;
            case 1:
                opt = PBAllianceOptType.ALLIANCE_OPT_UP_RANK;
                break;
            case 0:
                opt = PBAllianceOptType.ALLIANCE_OPT_DOWN_RANK;
                break;
            default:
                opt = PBAllianceOptType.ALLIANCE_OPT_KICK;
                break;
        }
        LittleLoading.Open(10);
        GameSendMsg.C2SAllianceOperate((int)opt, roleId, string.Empty, string.Empty, null, string.Empty, null);
    }
}
