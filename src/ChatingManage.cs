/*
 * Drives the action popup for a chat sender. Init stores the message and shows the sender's name.
 * The full profile arrives later through the Game.Instance.chaterInfo event, which is subscribed
 * only while the component is enabled. GetChatInfo ignores profiles for other roles, fills name,
 * rank icon, power, kills and alliance, and disables the buttons that do not apply. The click
 * handlers use both the stored message and the received profile, so handlers that read chatrole
 * depend on that event having arrived first.
 */
using UnityEngine;
using net_pb;

public class ChatingManage : MonoBehaviour
{
    public UIButton Invite;
    public UIButton AddFriend;
    public UIButton Sendmail;
    public UIButton Block;
    public UIButton view;
    public UIButton CopyBtn;
    public UILabel InviteLable;
    public UILabel Title;
    public UILabel RoleName;
    public UILabel RolePower;
    public UILabel RoleKills;
    public UILabel RoleAlliance;
    public UITexture texture;


    long RoleID;
    /// <summary>
    /// Message passed to Init; its avatar and ids are used by the click handlers.
    /// </summary>
    net_pb.PBChatMessage role;
    /// <summary>
    /// Last profile received for RoleID.
    /// </summary>
    net_pb.S2CChaterInfo chatrole;
    /// <summary>
    /// Reused buffer that ClickInvite fills from the profile before sending.
    /// </summary>
    net_pb.PBPlayerInfo PlayerInfo = new net_pb.PBPlayerInfo();

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps a hidden popup from receiving profile
    /// events.
    /// </summary>
    void OnEnable()
    {
        Game.Instance.chaterInfo += GetChatInfo;
    }

    void Start()
    {

    }
    void Update()
    {

    }
    void OnDisable()
    {
        Game.Instance.chaterInfo -= GetChatInfo;
    }


    /// <summary>
    /// Sets RoleID, which GetChatInfo uses to filter profiles, so this has to run before the
    /// profile event arrives.
    /// </summary>
    public void Init(net_pb.PBChatMessage info)
    {
        InviteLable.text = ExlDataMgr.GetText(1824);
        RoleID = info.role_id;
        role = info;
        if (info.aliance_tag == string.Empty)
        {
            Title.text = info.role_name;
        }
        else
        {
            Title.text = "(" + info.aliance_tag + ")" + info.role_name;
        }
    }
    /// <summary>
    /// Disabling the copy button also greys its child label.
    /// </summary>
    public void InitCopy(bool temp)
    {
        CopyBtn.isEnabled = temp;
        if (temp != true)
        {
            CopyBtn.gameObject.GetComponentInChildren<UILabel>().color = Color.gray;
        }
    }
    void GetChatInfo(net_pb.S2CChaterInfo info)
    {

        if (RoleID == info.role_id)
        {
            chatrole = info;
            InviteLable.text = ExlDataMgr.GetText(1824);
            if (info.alliance_tag != string.Empty)
            {
                RoleName.text = "(" + info.alliance_tag + ")" + info.name;
            }
            else
            {
                RoleName.text = info.name;
            }
            // Alliance ranks 1 to 5 get an icon; any other value hides the texture.
            if (info.alliance_rank > 0 && info.alliance_rank <= 5)
            {

                AllianceUI.SelectRankIcon(texture, info.alliance_rank);
            }
            else
            {
                texture.gameObject.SetActive(false);
            }
            RolePower.text = GameCoinUtil.ToQianFenHaoString(info.power);
            RoleKills.text = GameCoinUtil.ToQianFenHaoString(info.kill);
            // An empty alliance name shows a fixed text instead of an empty tag and name.
            if (info.alliance_name == string.Empty)
            {
                RoleAlliance.text = ExlDataMgr.GetText(1866);
            }
            else
            {
                RoleAlliance.text = "(" + info.alliance_tag + ")" + info.alliance_name;
            }
            // On the player's own profile, all five action buttons are disabled and greyed.
            if (RoleID == Game.Instance.ClientRoleInfo.role_id)
            {
                Invite.isEnabled = false;
                Invite.gameObject.GetComponentInChildren<UILabel>().color = Color.gray;
                AddFriend.isEnabled = false;
                AddFriend.gameObject.GetComponentInChildren<UILabel>().color = Color.gray;
                Sendmail.isEnabled = false;
                Sendmail.gameObject.GetComponentInChildren<UILabel>().color = Color.gray;
                Block.isEnabled = false;
                Block.gameObject.GetComponentInChildren<UILabel>().color = Color.gray;
                view.isEnabled = false;
                view.gameObject.GetComponentInChildren<UILabel>().color = Color.gray;

            }
            else if (Game.AlliancesMgr.AllianceInfo.id != 0)
            {
                // When the player is in an alliance, only roles without one can be invited;
                // otherwise the invite button is disabled.
                if (info.alliance_id == 0)
                {
                    //邀请
                    InviteLable.text = ExlDataMgr.GetText(1824);//邀请
                }
                else
                {
                    Invite.isEnabled = false;
                    Invite.gameObject.GetComponentInChildren<UILabel>().color = Color.gray;
                }
            }
            else
            {
                // When the player has no alliance, the button becomes an apply action if the other
                // role has an alliance, and is disabled otherwise.
                if (info.alliance_id != 0)
                {
                    InviteLable.text = ExlDataMgr.GetText(1867);//申请
                }
                else
                {
                    Invite.isEnabled = false;
                    Invite.gameObject.GetComponentInChildren<UILabel>().color = Color.gray;
                }
            }
        }
    }
    void ClickAddContact()
    {
        // Sends a friend invite built from the profile and the avatar from the message, then
        // closes the popup.
        GameSendMsg.C2SFriendInvite(RoleID, chatrole.user_id, chatrole.name, chatrole.alliance_tag, role.avatar);
        WorldUIMain.Instance.CloseUIWindow();
    }

    void ClickBlock()
    {
        // Closes this popup before opening the block-user window.
        WorldUIMain.Instance.CloseUIWindow();
        GameObject go = WorldUIMain.Instance.OpenUIWindow("Prefabs/Chat/ChatBlockUser");
        if (go == null)
            return;
        ChatBlockUser roleinfo = go.GetComponent<ChatBlockUser>();

    }

    void ClickCopy()
    {
    }
    /// <summary>
    /// Follows the same cases as GetChatInfo. In an alliance, it copies the profile into PlayerInfo
    /// and sends an alliance operation for an unallied role. Without an alliance, it asks to join
    /// the other role's alliance. The popup closes in every case.
    /// </summary>
    void ClickInvite()
    {
        if (Game.AlliancesMgr.AllianceInfo.id != 0)//已经加入联盟
        {
            if (chatrole.alliance_id == 0)
            {
                PlayerInfo.user_id = chatrole.user_id;
                PlayerInfo.role_id = chatrole.role_id;
                PlayerInfo.role_name = chatrole.name;
                PlayerInfo.avatar = role.avatar;
                PlayerInfo.power = chatrole.power;
                PlayerInfo.alliance_id = chatrole.alliance_id;
                PlayerInfo.alliance_name = chatrole.alliance_name;
                PlayerInfo.alliance_tag = chatrole.alliance_tag;
                PlayerInfo.kills = chatrole.kill;
                GameSendMsg.C2SAllianceOperate(2, chatrole.role_id, "0", string.Empty, PlayerInfo, PlayerInfo.role_name, null);


            }
        }
        else
        {
            if (chatrole.alliance_id != 0)
            {
                GameSendMsg.C2SAllianceJoin(chatrole.alliance_id);
            }

        }
        WorldUIMain.Instance.CloseUIWindow();
    }
    void ClickSendMail()
    {
        // Opens the mail composer addressed to the profile name. If the panel fails to open, this
        // popup stays open.
        GameObject obj = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Mail/MailSend");
        if (obj == null)
            return;
        MailSend MailSend = obj.GetComponent<MailSend>();
        MailSend.InitMailSend(MailSendType.MailPlayerSend, chatrole.name);//发送邮件
        WorldUIMain.Instance.CloseUIWindow();
    }
    void ClickViewPlayer()
    {
        // Opens the sender's detail window from the message ids, then closes this popup.
        GameObject go = WorldUIMain.Instance.OpenUIWindow("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbute");
        if (go == null)
            return;
        RoleOtherAttrbute roleother = go.GetComponent<RoleOtherAttrbute>();
        roleother.InitOtherAttrbute(role.role_id,role.userId,true,true);
        WorldUIMain.Instance.CloseUIWindow();
    }

    public void ClickClose()
    {
        WorldUIMain.Instance.CloseUIWindow();
    }
}
