/*
 * Fills an alliance detail panel for the player's own alliance (type 0) or another alliance (type
 * 1) and routes its buttons. InitAllianceInfo must run first. It stores the alliance, its id and
 * country id, and the type that ClickMember, ClickStats and ChangeLeaderSuccess branch on. Game
 * events are subscribed in OnEnable and removed in OnDisable; one of them carries the reply to the
 * member-list request ClickMember sends for another alliance. Join requests open a loading
 * indicator, and the apply or join callbacks close it.
 */
using UnityEngine;
using Proto30;
using System;
using Random = UnityEngine.Random;

public class AllianceInformation : MonoBehaviour
{
    public UILabel DescriptionLab;//简场
    public UILabel AllianceNameLab;//联盟昵称
    public UILabel PowerLab;//联盟战力
    public UILabel LeaderLab;//联盟团长昵称
    public UILabel MomberLab;//联盟成员数
    public UILabel GiftLevelLab;//联盟周目标名称(联盟等级)
    public UIButton JoinBtn;//申请按钮
    public UILabel JoinBtnLab;//按钮标签
    public GameObject AllianceTrueObj;//未加入联盟状态
    public GameObject AllianceFlaseObj;//已加入联盟状态
    public UITexture Icon;//联盟Icon

    public UIScrollView ScrollView;

    /// <summary>
    /// Set by InitAllianceInfo. The click handlers dereference it, so they assume InitAllianceInfo
    /// has run.
    /// </summary>
    net_pb.PBAlliance AInfo;
    /// <summary>
    /// 0我自己，1其他
    /// </summary>
    int MyOROtherType;
    int CityId;
    long Id;
    int AddORApply;
    AllianceMember MemberInfo;
    GameObject MemberObj;
    /// <summary>
    /// Resources path prefix for the alliance badge; the alliance symbol is appended to it.
    /// </summary>
    string iconStr = "Textures/AllianceIcon/";

    void Awake()
    {
      
    }
    void OnEnable()
    {
        Singleton<Game>.Instance.OtherAllianceMemberInfo += S2CAllianceOtherMemberList;
        Singleton<Game>.Instance.AllianceApplySuccess += AllianceApplySuccess;
        Singleton<Game>.Instance.AllianceJoinOrCreate += AllianceJoinOrCreatSucc;
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.OtherAllianceMemberInfo -= S2CAllianceOtherMemberList;
        Singleton<Game>.Instance.AllianceApplySuccess -= AllianceApplySuccess;
        Singleton<Game>.Instance.AllianceJoinOrCreate -= AllianceJoinOrCreatSucc;
    }

    void BtnState(int RecruitState)
    {
        // A recruit_state of 0 changes only the label and leaves the button's enabled state as it
        // is. Any other value enables the button.
        if (RecruitState == 0)
        {
            JoinBtnLab.text = ExlDataMgr.GetText(30);
        }
        else
        {
            JoinBtnLab.text = ExlDataMgr.GetText(1833);
            JoinBtn.isEnabled = true;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="allianceInfo">联盟资料</param>
    /// <param name="Type">0是自己，1是其他</param>
    public void InitAllianceInfo(net_pb.PBAlliance allianceInfo, int Type = 0)
    {
        MyOROtherType = Type;
        CityId = allianceInfo.country_id;
        AInfo = allianceInfo;
        Id = allianceInfo.id;
        AddORApply = allianceInfo.recruit_state;
        // Disables the join button when this alliance is in the list of alliances already applied
        // to.
        foreach(net_pb.PBAlliance A in AllianceJoinUI.AllicesApplyLists)
        {
            if (A.id == Id)
            {
                JoinBtn.isEnabled = false;
            }
        }
        // When the local manager holds a positive alliance id, the join section stays hidden and
        // BtnState is skipped.
        if (Game.AlliancesMgr.AllianceInfo.id > 0)
        {
            AllianceFlaseObj.SetActive(true);
            AllianceTrueObj.SetActive(false);
        }
        else
        {
            AllianceFlaseObj.SetActive(false);
            AllianceTrueObj.SetActive(true);
            BtnState(allianceInfo.recruit_state);
        }
        // An empty introduction falls back to a default text-table string.
        if (allianceInfo.introduction == string.Empty)
        {
            DescriptionLab.text = ExlDataMgr.GetText(131);
        }
        else
        {
            DescriptionLab.text = allianceInfo.introduction;
        }
        string res = iconStr + allianceInfo.symbol;
        // Resources.Load returns null for a missing path, and the as cast yields null for an asset
        // that is not a texture.
        Icon.mainTexture = Resources.Load(res) as Texture;
        AllianceNameLab.text = "("+allianceInfo.tag+")"+allianceInfo.name;
        // Called after AInfo and MyOROtherType are set, because it reads both.
        ChangeLeaderSuccess();
        MomberLab.text = allianceInfo.members_num.ToString();
        PowerLab.text = GameCoinUtil.ToQianFenHaoString(allianceInfo.power);
        int AllianceLevel = allianceInfo.gift_level;

        GiftLevelLab.text = ExlField_AllianceGiftLv.GetGiftGeneral(AllianceLevel);
        int qType = ExlField_AllianceGiftLv.GetGiftGeneralQua(AllianceLevel);
        GiftLevelLab.color = Game.DockMgr.GetQualityColor(qType);
    }

    void ChangeLeaderSuccess()
    {
        if (MyOROtherType == 0)
        {
            // For the own alliance, a role_id of 0 falls back to the stored role_name. Otherwise
            // the members are searched for that id; if none matches, LeaderLab keeps its previous
            // text.
            long leaderId = Game.AlliancesMgr.AllianceInfo.role_id;
            if (leaderId == 0)
            {
                LeaderLab.text = Game.AlliancesMgr.AllianceInfo.role_name;
            }
            else
            {
                foreach (net_pb.PBAllianceMember P in Game.AlliancesMgr.AllianceInfo.members)
                {
                    if (P.role_id == leaderId)
                    {
                        LeaderLab.text = P.role_name;
                        break;
                    }
                }
            }
        }
        else
        {
            LeaderLab.text = AInfo.role_name;
        }
    }

    void AllianceApplySuccess(long allianceId)
    {
        LittleLoading.Close();
        // The alliance id argument is ignored, so any enabled panel disables its button on any
        // apply success.
        JoinBtn.isEnabled = false;
    }

    void AllianceJoinOrCreatSucc()
    {
        LittleLoading.Close();
        // Joining or creating an alliance closes every window and opens the alliance main panel.
        WorldUIMain.Instance.CloseAllWindows();
        WorldUIMain.Instance.OpenMainFuncUIPanel("Prefabs/Alliance/AllianceMainUI");
    }

    void ClickJoinBtn()
    {
        LittleLoading.Open(10);
        GameSendMsg.C2SAllianceJoin(Id);
    }

    void ClickComment()
    {
        GameObject obj = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceLeaveMessage", 0);
        if (obj == null)
        {
            return;
        }
        AllianceLeaveMessage AComment = obj.GetComponent<AllianceLeaveMessage>();
        AComment.C2SGetCommrnList(AInfo.id);
    }

    void S2CAllianceOtherMemberList(net_pb.S2CAllianceMemberList ays)
    {
        LittleLoading.Close();
        // Handles the reply to the request ClickMember sends for another alliance. It passes false
        // to InitMemberList, where the own-alliance path passes true.
        MemberObj = WorldUIMain.Instance.OpenWindows("Prefabs/Alliance/AllianceMemberOther", false);
        MemberInfo = MemberObj.GetComponent<AllianceMember>();
        MemberInfo.InitMemberList(ays.allianceMemberList, ays.alliance_role_id, ays.alliance_role_name, false);
    }

    void ClickMember()
    {
        if(MyOROtherType == 0)
        {
            // Own-alliance members come from local data, so no request is sent.
            WorldUIMain.Instance.CloseWindows(null);
            MemberObj = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceMember", 0);
            MemberInfo = MemberObj.GetComponent<AllianceMember>();
            MemberInfo.InitMemberList(Game.AlliancesMgr.AllianceInfo.members, 0, string.Empty, true);
        }
        else
        {
            LittleLoading.Open(10);
            // Other alliances need a server request; the reply arrives through
            // S2CAllianceOtherMemberList.
            GameSendMsg.AllianceOtherMemberInfo(AInfo.id,CityId);
        }
    }

    void ClickStats()
    {
        // Type 0 opens the summary in the common panel and type 1 in a separate window; other
        // types do nothing. The last argument passes the same type on.
        if (MyOROtherType == 0)
        {
            WorldUIMain.Instance.CloseWindows(null);
            GameObject obj = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceSummaryStats", 0);
            if (obj == null)
            {
                return;
            }
            AllianceSummaryStats stats = obj.GetComponent<AllianceSummaryStats>();
            stats.InitAllianceStatInfo(AInfo.id, CityId, 0);
        }
        else if (MyOROtherType == 1)
        {
            GameObject obj = WorldUIMain.Instance.OpenWindows("Prefabs/Alliance/AllianceSummaryStatsOther", false);
            AllianceSummaryStats stat = obj.GetComponent<AllianceSummaryStats>();
            stat.InitAllianceStatInfo(AInfo.id, CityId, 1);
        }
    }

    void ClickLerder()
    {
        GameObject obj = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Mail/MailSend",0);
        if (obj == null)
        {
            return;
        }
        MailSend stat = obj.GetComponent<MailSend>();
        // The mail is addressed to the name shown in LeaderLab, so it relies on
        // ChangeLeaderSuccess having filled that label.
        stat.InitMailSend(MailSendType.MailPlayerSend, LeaderLab.text, string.Empty);
    }

    public void OnClickClose()
    {
        WorldUIMain.Instance.CloseWindows(null);
    }
}
