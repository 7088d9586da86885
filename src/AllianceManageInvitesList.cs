using net_pb;
using UnityEngine;

/// <summary>
/// One player in the alliance's applicant or invite list: name, power and when they applied.
/// </summary>
public class AllianceManageInvitesList : MonoBehaviour
{
    public UILabel NameLab;
    public UILabel PowerLab;
    public UILabel TimeLab;

    public PBPlayerInfo Player;
    /// <summary>
    /// Which list the row is in: 1 the players invited, 2 the players who applied.
    /// </summary>
    public int ListType;

    public void InitManageInvitesList(PBPlayerInfo player, int listType)
    {
        Player = player;
        ListType = listType;
        NameLab.text = player.role_name;
        PowerLab.text = GameCoinUtil.ToQianFenHaoString(player.power);
        TimeLab.text = Game.FormatTime(player.apply_time * 1000, "yyyy-MM-dd HH:mm");
    }

    /// <summary>
    /// Takes the applicant into the alliance.
    /// </summary>
    void ClickAccept()
    {
        LittleLoading.Open(10);
        GameSendMsg.C2SAllianceOperate((int)PBAllianceOptType.ALLIANCEOPT_ACCEPT, Player.role_id, string.Empty, string.Empty, null, Player.role_name, null);
    }

    /// <summary>
    /// Refuses the applicant.
    /// </summary>
    void ClickRefuse()
    {
        LittleLoading.Open(10);
        GameSendMsg.C2SAllianceOperate((int)PBAllianceOptType.ALLIANCEOPT_REJECT, Player.role_id, string.Empty, string.Empty, null, Player.role_name, null);
    }
}
