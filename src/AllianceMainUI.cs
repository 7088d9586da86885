/*
 * Shows the alliance main screen and keeps it in step with the alliance data in Game.AlliancesMgr.
 * Handlers are subscribed to Game events in Awake and removed in OnDestroy. On each enable the
 * header labels and every badge count (applicants, wars, gifts, time help, resource help) are
 * rebuilt. The event area expands and collapses on click by tweening its heights and flipping the
 * shared IsOpenEventPanel flag. The tween callback reads that flag to choose between the short and
 * full introduction labels. The remaining click handlers open alliance sub-panels through
 * WorldUIMain.
 */
using System.Collections.Generic;
using UnityEngine;
using net.client;
using System;
using net_pb;
using ExcelLibClient;


public class AllianceMainUI : MonoBehaviour 
{
    public UILabel AllianceNameLab; 
    public UILabel PowerLab;
    public UILabel LeaderLab;
	public UILabel MomberLab;
	public UILabel GiftLevelLab;
	public UITexture Icon;
    public UILabel AllianceInfoLabel;
    public UILabel AllianceSimpleInfoLab;

    //1
    public UILabel CommTishiLab;
    public GameObject CommTishiSpr;

    //2
    public UIButton ApplicantBtn;
    public UILabel ApplicantTishiLab;

    //3
	public GameObject WarCountSpr;
    public UILabel WarCountLab;

    //4
    public GameObject GiftTishiSpr;
    public UILabel GiftTishiLab;

    public UILabel TimeHelpCountLabel;
    public UILabel CVPCountLabel;

    //Alliance Event
    public UIWidget EventMsgBg;
    public UISprite EventMsgAnchorBg;
    public UIWidget EventMsgBg_bg;

    public AllianceEvent AllianceEventPanel;

    /// <summary>
    /// Expanded height of the event area, re-read from EventMsgAnchorBg on every click; it stays 0
    /// if that sprite is unassigned.
    /// </summary>
    private float EventMsgAnchorBgHeight;

    public GameObject UpDownArrow;
    public UIPlayTween uiPlayTween;

    /// <summary>
    /// Result of GetAllianceLimitRank for the local player's rank, or -1 when the player is not
    /// found in the member list; only values above 0 enable ApplicantBtn.
    /// </summary>
    private int MyLimit;
    /// <summary>
    /// Folder prefix for alliance symbol textures; AChangeSymbolSuccess appends the symbol, so
    /// symbol 7 loads "Textures/AllianceIcon/7".
    /// </summary>
    private string iconStr = "Textures/AllianceIcon/";
    private bool FirstIn = true;

    /// <summary>
    /// Subscriptions are made once here rather than in OnEnable, so they stay active while the
    /// object is disabled and are removed only in OnDestroy; each += has a matching -= there.
    /// </summary>
    void Awake()
    {
        FirstIn = true;
        base.gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(1013),ExlField_StrategyId.GetUIToStrategyId("AllianceMainUI"), true);
        Game.Instance.AllianceChangeNameSuccess += ChangeNameSuccess;
        Game.Instance.AllianceChangeSymbolSuccess += AChangeSymbolSuccess;
        Game.Instance.AllianceChangeMember += AllianceChangeMemberSuccess;
        Game.Instance.AllianceChangeLeaderSuccess += ChangeLeaderSuccess;
        Game.Instance.ACommentAddResp += PostCommentUpdate;
        Game.Instance.AllianceApplianceCountUpdate += PromptCount;
		Game.Instance.AllianceWarCountUpdate += AllianceWarTishiCount;
		Game.Instance.AllianceNoticeNewGift += AllianceGiftTexState;
        Game.Instance.AllianceHelpTimeDeleteInfo += TimeHelpCount;
        // Both help-list events share TimeHelpCount, while the tower-resource events reach
        // CVPCountUpdate2 either directly or through the list-taking CVPCountUpdate adapter.
        Game.Instance.S2CGetHelpsLaterEvent += TimeHelpCount;
        Game.Instance.AllianceTowerResHelpEvent += CVPCountUpdate;
        Game.Instance.S2CGetTowerResLaterEvent += CVPCountUpdate2;
        Game.Instance.AllianceTowerResOptUpdateEvent += CVPCountUpdate2;

        Game.Instance.AllianceHelpTimeNew += HandleAllianceHelpTimeNew;
        Game.Instance.AllianceApplyCountRespEvent += PromptCount;
        Game.Instance.S2CGetMemebersLaterEvent += s2cClickMebmers;
    }

    /// <summary>
    /// Runs after Awake on each activation and rebuilds all labels and badge counts from the
    /// current AlliancesMgr data, so the screen is correct without waiting for an event.
    /// </summary>
    void OnEnable()
    {
        InitAllianceMainUI();
        PromptCount();
        AllianceWarTishiCount();
        AllianceGiftTexState();
        TimeHelpCount();
        CVPCountUpdate2();
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.AllianceChangeNameSuccess -= ChangeNameSuccess;
        Singleton<Game>.Instance.AllianceChangeSymbolSuccess -= AChangeSymbolSuccess;
        Singleton<Game>.Instance.AllianceChangeMember -= AllianceChangeMemberSuccess;
        Game.Instance.AllianceChangeLeaderSuccess -= ChangeLeaderSuccess;
        Game.Instance.ACommentAddResp -= PostCommentUpdate;
        Game.Instance.AllianceApplianceCountUpdate -= PromptCount;
        Game.Instance.AllianceWarCountUpdate -= AllianceWarTishiCount;
        Game.Instance.AllianceNoticeNewGift -= AllianceGiftTexState;

        Game.Instance.AllianceHelpTimeDeleteInfo -= TimeHelpCount;
        Game.Instance.S2CGetHelpsLaterEvent -= TimeHelpCount;
        Game.Instance.AllianceTowerResHelpEvent -= CVPCountUpdate;
        Game.Instance.AllianceTowerResOptUpdateEvent -= CVPCountUpdate2;
        Game.Instance.S2CGetTowerResLaterEvent -= CVPCountUpdate2;
        Game.Instance.AllianceHelpTimeNew -= HandleAllianceHelpTimeNew;
        Game.Instance.AllianceApplyCountRespEvent -= PromptCount;
        Game.Instance.S2CGetMemebersLaterEvent -= s2cClickMebmers;
        // Clears the shared open flags that Start and OnClickAllianceEvent set, so they don't stay
        // true after this screen is gone.
        Game.AlliancesMgr.AllianceOpenState = false;
        CheckEventPanelClose();
    }

    /// <summary>
    /// Adapter that ignores the new help entry and recounts the whole help list.
    /// </summary>
    void HandleAllianceHelpTimeNew(PBAllianceHelpInfo helpInfo)
    {
        TimeHelpCount();
    }

    /// <summary>
    /// bg_height is taken here, before any click can expand the area, so it holds the collapsed
    /// height that the close tween returns to.
    /// </summary>
    void Start()
    {
        Game.AlliancesMgr.AllianceOpenState = true;
        if (EventMsgBg != null)
        {
            bg_height = EventMsgBg.height;
        }
    }

    private float bg_height;

    void Update()
    {

    }

    /// <summary>
    /// This counts gifts still in INIT state whose expire_time is later than now.
    /// GetServerTimeMs is divided by 1000 for the comparison, so expire_time must use that
    /// same scale. Counts above 99 show as "99+".
    /// </summary>
    private void AllianceGiftTexState()
    {
        // The badge is hidden first and is shown again only when at least one gift qualifies.
        GiftTishiSpr.SetActive(false);
        int count=0;
        foreach (PBAllianceGift gift in Game.AlliancesMgr.AllianceInfo.gifts)
        {
            if (gift.state == (byte)AllianceGiftState.INIT && gift.expire_time > Game.GetServerTimeMs() / 1000)
            {
                count++;
            }
        }
        if (count > 0)
        {
            GiftTishiSpr.SetActive(true);
            if (count > 99)
            {
                GiftTishiLab.text = "99+";
            }
            else
            {
                GiftTishiLab.text = count.ToString();
            }
        }
    }

    /// <summary>
    /// The badge shows key + value of AllianceWarCount; for example, key 2 and value 3 show "5".
    /// Unlike the other badges it has no "99+" cap.
    /// </summary>
    private void AllianceWarTishiCount()
    {
        WarCountSpr.SetActive(false);
        int num=0;
        num += Game.AlliancesMgr.AllianceWarCount.key;
		num += Game.AlliancesMgr.AllianceWarCount.value;
        if (num>0)
        {
            WarCountSpr.SetActive(true);
            WarCountLab.text = num.ToString();
        }
    }

    /// <summary>
    /// Repeats the MyLimit lookup from InitAllianceMainUI to enable or disable ApplicantBtn, then
    /// shows apply_list_count on the applicant badge, capped as "99+" above 99.
    /// </summary>
    private void PromptCount()
    {
        // Both indicators are hidden up front; CommTishiSpr is not shown again anywhere in this
        // method.
        CommTishiSpr.SetActive(false);
        ApplicantTishiLab.gameObject.SetActive(false);

        MyLimit = -1;
        foreach (PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (member.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                MyLimit = ExlField_AllianceLimit.GetAllianceLimitRank(2, member.rank);
                break;
            }
        }
        if (MyLimit > 0)
        {
            ApplicantBtn.isEnabled = true;
        }
        else
        {
            ApplicantBtn.isEnabled = false;
        }

        if (Game.AlliancesMgr.AllianceInfo.apply_list_count > 0)
        {
            ApplicantTishiLab.gameObject.SetActive(true);
            if (Game.AlliancesMgr.AllianceInfo.apply_list_count > 99)
            {
                ApplicantTishiLab.text = "99+";
            }
            else
            {
                ApplicantTishiLab.text = Game.AlliancesMgr.AllianceInfo.apply_list_count.ToString();
            }
        }
    }

    /// <summary>
    /// Counts help requests from other players whose end_time (in seconds, compared with server ms
    /// / 1000) is still ahead. The player's own requests are excluded, so 3 live entries from
    /// others plus 1 live own entry show "3".
    /// </summary>
    private void TimeHelpCount()
    {
        int count=0;
        foreach (PBAllianceHelpInfo helpInfo in Game.AlliancesMgr.AllianceInfo.helps)
        {
            if (helpInfo.role_id != Singleton<Game>.Instance.ClientRoleInfo.role_id &&
                helpInfo.end_time > Game.GetServerTimeMs() / 1000)
            {
                count++;
            }
        }

        if (count > 0)
        {
            TimeHelpCountLabel.gameObject.SetActive(true);
            if (count > 99)
            {
                TimeHelpCountLabel.text = "99+";
            }
            else
            {
                TimeHelpCountLabel.text = count.ToString();
            }
        }
        else
        {
            TimeHelpCountLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Adapter for events that pass a list; the list is ignored and the count is rebuilt from
    /// AllianceResOptInfoList.
    /// </summary>
    private void CVPCountUpdate( List<PBIntLongKeyValue> helps )
    {
        CVPCountUpdate2();
    }

    /// <summary>
    /// A resource help request counts only when all five tests pass: another player owns it,
    /// endTime is still ahead, helpedRoles has fewer than MaxResHelpCount entries, the local player
    /// is not already in helpedRoles, and state is PBAR_DOING.
    /// </summary>
    private void CVPCountUpdate2 ()
    {
        int count = 0;
        for (int i = 0; i < Game.AlliancesMgr.AllianceResOptInfoList.Count; i++)
        {
            if (Game.AlliancesMgr.AllianceResOptInfoList[i].roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id
                && Game.AlliancesMgr.AllianceResOptInfoList[i].endTime > Game.GetServerTimeMs() / 1000
                && Game.AlliancesMgr.AllianceResOptInfoList[i].helpedRoles.Count < Game.AlliancesMgr.MaxResHelpCount
                && !Game.AlliancesMgr.AllianceResOptInfoList[i].helpedRoles.Contains(Singleton<Game>.Instance.ClientRoleInfo.role_id)
                && Game.AlliancesMgr.AllianceResOptInfoList[i].state == (int)PBAllianceResHelperOptState.PBAR_DOING)
            {
                count++;
            }
        }

        if (count > 0)
        {
            CVPCountLabel.gameObject.SetActive(true);
            if (count > 99)
            {
                CVPCountLabel.text = "99+";
            }
            else
            {
                CVPCountLabel.text = count.ToString();
            }
        }
        else
        {
            CVPCountLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The comment response reuses PromptCount to refresh the indicators; the comment object itself
    /// is not read.
    /// </summary>
    private void PostCommentUpdate(PBAllianceComment comment)
    {
        PromptCount();
    }

    /// <summary>
    /// Resolves the leader's display name. A role_id of 0 uses AllianceInfo.role_name directly;
    /// otherwise the first member with that role_id supplies the name, and if none matches,
    /// LeaderLab keeps its previous text.
    /// </summary>
    private void ChangeLeaderSuccess()
    {
        long leaderId = Game.AlliancesMgr.AllianceInfo.role_id;
        if (leaderId == 0)
        {
            LeaderLab.text = Game.AlliancesMgr.AllianceInfo.role_name;
            return;
        }
        foreach (PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (member.role_id == leaderId)
            {
                LeaderLab.text = member.role_name;
                break;
            }
        }
    }

    private void AllianceChangeMemberSuccess()
    {
        // Member count and power are refreshed together; power goes through
        // GameCoinUtil.ToQianFenHaoString for display.
        MomberLab.text = Game.AlliancesMgr.AllianceInfo.members.Count.ToString();
        PowerLab.text = GameCoinUtil.ToQianFenHaoString(Game.AlliancesMgr.AllianceInfo.power);
    }

    /// <summary>
    /// Also serves as a response handler, so it closes LittleLoading. The name is shown as
    /// "(tag)name", so tag "AB" and name "Foo" give "(AB)Foo".
    /// </summary>
    private void ChangeNameSuccess()
    {
        LittleLoading.Close();
        AllianceNameLab.text = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + Game.AlliancesMgr.AllianceInfo.name;
    }

    /// <summary>
    /// An empty or null introduction falls back to text 5012 in both the full and the short label.
    /// </summary>
    private void ChangeAInfoSuccess()
    {
        if (string.IsNullOrEmpty(Game.AlliancesMgr.AllianceInfo.introduction))
        {
            AllianceInfoLabel.text = ExlDataMgr.GetText(5012);
            AllianceSimpleInfoLab.text = ExlDataMgr.GetText(5012);
        }
        else
        {
            AllianceInfoLabel.text = Game.AlliancesMgr.AllianceInfo.introduction;
            AllianceSimpleInfoLab.text = Game.AlliancesMgr.AllianceInfo.introduction;
        }
    }


    private void AChangeSymbolSuccess()
    {
        string iconPath = iconStr + Game.AlliancesMgr.AllianceInfo.symbol;
        Icon.mainTexture = GameAssetCache.LoadTexture(iconPath);
    }

    /// <summary>
    /// Called from OnEnable. It sets ApplicantBtn from MyLimit, then reuses each event handler to
    /// fill its part of the header. Last, it sets the gift level label text and colours it by the
    /// quality that the gift level maps to.
    /// </summary>
    private void InitAllianceMainUI()
    {
        MyLimit = -1;
        foreach (PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (member.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                MyLimit = ExlField_AllianceLimit.GetAllianceLimitRank(2, member.rank);
                break;
            }
        }
        if (MyLimit > 0)
        {
            ApplicantBtn.isEnabled = true;
        }
        else
        {
            ApplicantBtn.isEnabled = false;
        }
        AChangeSymbolSuccess();
        ChangeNameSuccess();
        ChangeAInfoSuccess();
        ChangeLeaderSuccess();
        AllianceChangeMemberSuccess();
        int lv = Game.AlliancesMgr.AllianceInfo.gift_level;
        GiftLevelLab.text = ExlField_AllianceGiftLv.GetGiftGeneral(lv);
        int Qua = ExlField_AllianceGiftLv.GetGiftGeneralQua(lv);
        GiftLevelLab.color = Game.DockMgr.GetQualityColor(Qua);
    }

    #region Alliance Event
    /// <summary>
    /// Toggles the event panel. IsOpenEventPanel is flipped before the tweens start, so
    /// OnTweenHeightFinish, which reads the flag, shows the labels that match the new state.
    /// </summary>
    private void OnClickAllianceEvent()
    {
        if (EventMsgAnchorBg != null)
        {
            // The anchor height is read on every click; if the sprite is unassigned, the last
            // value (initially 0) is used.
            EventMsgAnchorBgHeight = EventMsgAnchorBg.height;
        }
        if (!Game.AlliancesMgr.IsOpenEventPanel)
        {
            Game.AlliancesMgr.IsOpenEventPanel = true;
            // Opening the panel counts as reading all events: the unread count is zeroed, the
            // AllianceEvent unread label is hidden and WorldBottomCity is asked to update its
            // count.
            Game.AlliancesMgr.EventMsgNoReadCount = 0;
            if (AllianceEvent.Instance != null)
            {
                AllianceEvent.Instance.NoReadNumLabel.gameObject.SetActive(false);
            }
            if (WorldBottomCity.Instance != null)
            {
                WorldBottomCity.Instance.AllianceNoMySendCount(); 
            }
            // Asks AllianceEventPanel to load the event list for this alliance, passing this
            // screen along.
            AllianceEventPanel.InitC2SGetCommrnList(Game.AlliancesMgr.AllianceInfo.id, this);
            // EventMsgBg grows from bg_height to the anchor height over 0.2 s; with bg_height 100
            // and an anchor of 400 it tweens 100→400.
            TweenHeight tw = TweenHeight.Begin(this.EventMsgBg, 0.2f);
            tw.from = (int)bg_height;
            tw.to = (int)EventMsgAnchorBgHeight;
            // The true argument registers OnTweenHeightFinish as one-shot, so repeated clicks
            // don't pile up callbacks. Both height tweens register it, so it can run twice, but
            // each run only sets label visibility from the flag.
            EventDelegate.Add(tw.onFinished, OnTweenHeightFinish, true);
            tw.style = UITweener.Style.Once;

            EventMsgBg_bg.enabled = true;
            TweenHeight tw2 = TweenHeight.Begin(this.EventMsgBg_bg, 0.2f);
            // The inner background sits 4 below the collapsed height and 6 below the expanded one;
            // with the numbers above it tweens 96→394.
            tw2.from = (int)bg_height-4;
            tw2.to = (int)EventMsgAnchorBgHeight-6;
            EventDelegate.Add(tw2.onFinished, OnTweenHeightFinish, true);
            tw2.style = UITweener.Style.Once;

            // The arrow flips by tweening its x rotation from 0 to 180 while z stays at 90;
            // closing runs the reverse.
            TweenRotation tween_r = TweenRotation.Begin(this.UpDownArrow.gameObject, 0.2f, Quaternion.identity);
            tween_r.from = new Vector3(0, 0, 90);
            tween_r.to = new Vector3(180, 0, 90);
            uiPlayTween.Play(true);
        }
        else
        {
            Game.AlliancesMgr.IsOpenEventPanel = false;
            TweenHeight tw = TweenHeight.Begin(this.EventMsgBg, 0.2f);
            tw.from = (int)EventMsgAnchorBgHeight;
            tw.to = (int)bg_height;
            tw.style = UITweener.Style.Once;
            EventDelegate.Add(tw.onFinished, OnTweenHeightFinish, true);

            // The inner background is disabled as soon as closing starts, while its height tween
            // still runs.
            this.EventMsgBg_bg.enabled = false;
            TweenHeight tw2 = TweenHeight.Begin(this.EventMsgBg_bg, 0.2f);
            tw2.from = (int)EventMsgAnchorBgHeight - 6;
            tw2.to = (int)bg_height - 4;
            EventDelegate.Add(tw2.onFinished, OnTweenHeightFinish, true);
            tw2.style = UITweener.Style.Once;
 
            TweenRotation tween_r = TweenRotation.Begin(this.UpDownArrow.gameObject, 0.2f, Quaternion.identity);
            tween_r.from = new Vector3(180, 0, 90);
            tween_r.to = new Vector3(0, 0, 90);
            uiPlayTween.Play(true);
        }
    }

    /// <summary>
    /// Called from OnDestroy. If the panel is still marked open, it resets the flag and plays
    /// uiPlayTween backwards.
    /// </summary>
    private void CheckEventPanelClose()
    {
        if (Game.AlliancesMgr.IsOpenEventPanel)
        {
            Game.AlliancesMgr.IsOpenEventPanel = false;
            if (uiPlayTween != null)
            {
                uiPlayTween.Play(false);
            }
        }
    }

    /// <summary>
    /// Shows the full introduction while the event panel is open and the short one while it is
    /// closed.
    /// </summary>
    private void OnTweenHeightFinish()
    {              
        if (Game.AlliancesMgr.IsOpenEventPanel)
        {
            AllianceSimpleInfoLab.gameObject.SetActive(false);
            AllianceInfoLabel.gameObject.SetActive(true);
        }
        else
        {
            AllianceSimpleInfoLab.gameObject.SetActive(true);
            AllianceInfoLabel.gameObject.SetActive(false);
        }
    }
    #endregion

    /// <summary>
    /// The alliance war view requires the ArtiDock building to be unlocked; otherwise message
    /// -120001 is pushed and nothing opens.
    /// </summary>
    void ClickAllianceWar()
    {
        if (Game.CityMgr.ChechUnlockByType(BuildingType.ArtiDock))
        {
            GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceWar");
            if (go == null) return;
            HallOfWarUI war = go.GetComponent<HallOfWarUI>();
            war.InitAllianceWar(false);
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120001);
        }
    }

    //联盟增援
    void ClickReinforce()
    {
        WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceReinforce");
    }

    /// <summary>
    /// The tower panel opens only when AllianceInfo.towerPoint is set; otherwise message -19319 is
    /// shown.
    /// </summary>
    void ClickAllianceTower()
    {
        if (Game.AlliancesMgr.AllianceInfo.towerPoint != null)
        {
            WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceTowerUI");
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-19319);
        }
    }

    /// <summary>
    /// Only closes the loading indicator; s2cClickTimeHelp and s2cClickGifts follow the same
    /// pattern.
    /// </summary>
    void s2cClickTowerRes()
    {
        LittleLoading.Close();
    }

    /// <summary>
    /// Opens the information window through OpenWindows rather than OpenCommonUIPanel and hands it
    /// the whole AllianceInfo.
    /// </summary>
    public void ClickPublicProfile()
    {
        GameObject go = WorldUIMain.Instance.OpenWindows("Prefabs/Alliance/AllianceInformation", false);
        AllianceInformation information = go.GetComponent<AllianceInformation>();
        information.InitAllianceInfo(Game.AlliancesMgr.AllianceInfo);
    }

    void ClickTimeHelp()
    {
        WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceTimeHelp");
    }

    void s2cClickTimeHelp()
    {
        LittleLoading.Close();
    }

    /// <summary>
    /// Pre-fills an alliance-wide mail. The name passed is the label text, so it includes the
    /// "(tag)" prefix that ChangeNameSuccess adds.
    /// </summary>
    void ClickMailAllBtn()
    {
        GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Mail/MailPlayerInboxPlayer");
        if (go == null) return;
        MailPlayerInboxPlayer mailPlayerInboxPlayer = go.GetComponent<MailPlayerInboxPlayer>();
        mailPlayerInboxPlayer.InitSendAlliance(AllianceNameLab.text, Game.AlliancesMgr.AllianceInfo.id);
    }

    void OnClickInviteBtn()
    {
        WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceManageInvite");
    }

    /// <summary>
    /// Access here is checked by comparing AlliancesMgr.SelfRank with ALLIANCE_PRINCIPAL; MyLimit
    /// only drives ApplicantBtn.isEnabled.
    /// </summary>
    void ClickApplicantBtn()
    {
        if (Game.AlliancesMgr.SelfRank >= (int)PBAllianceRank.ALLIANCE_PRINCIPAL)
        {
            WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceManageApplicants");
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120002);
        }
    }

    void ClickSummaryState()
    {
        GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceSummaryStats");
        if (go == null) return;
        AllianceSummaryStats sunmmaryView = go.GetComponent<AllianceSummaryStats>();
        sunmmaryView.InitAllianceStatInfo(Game.AlliancesMgr.AllianceInfo.id, Game.AlliancesMgr.AllianceInfo.country_id);
    }

    /// <summary>
    /// Requests this alliance's comment list on the new panel, then calls
    /// Game.LocalOpenAllianceComments.
    /// </summary>
    void ClickComments()
    {
        GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceLeaveMessage");
        if (go == null) return;
        AllianceLeaveMessage allianceLeaveMessage = go.GetComponent<AllianceLeaveMessage>();
        allianceLeaveMessage.C2SGetCommrnList(Game.AlliancesMgr.AllianceInfo.id);
        Game.LocalOpenAllianceComments();
    }

    void ClickMembers()
    {
        GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceMember");
        if (go == null) return;
        AllianceMember allianceMember = go.GetComponent<AllianceMember>();
        // The member panel receives the current members list from AllianceInfo.
        allianceMember.InitMemberList(Game.AlliancesMgr.AllianceInfo.members);
    }

    /// <summary>
    /// Handler for S2CGetMemebersLaterEvent: closes the loading indicator, then refreshes member
    /// count, power and the leader name.
    /// </summary>
    void s2cClickMebmers()
    {
        LittleLoading.Close();
        AllianceChangeMemberSuccess();
        ChangeLeaderSuccess();
    }

    void ClickResourceHelp()
    {
        GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceResourceHelp");
        if (go == null) return;
        // The resource help prefab carries a MarketplaceUI component, which is initialised in
        // alliance resource help mode.
        MarketplaceUI marketplaceUI = go.GetComponent<MarketplaceUI>();
        marketplaceUI.InitAllianceResourceHelp();
    }

    void ClickAGiftBtn()
    {
        WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceGifts");
    }

    void s2cClickGifts()
    {
        LittleLoading.Close();
    }

    void ClickViewRank()
    {
        WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceViewRank");
    }

    void ClickAllianceStore()
    {
        WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceStore");
    }

    void ClickAllianceManage()
    {
        WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceLimit");
    }
    /// <summary>
    /// Opens the same war prefab as ClickAllianceWar, also passing false, but without the ArtiDock
    /// unlock check.
    /// </summary>
    public void ClickRally()
    {
        GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceWar");
        if (go == null) return;
        HallOfWarUI war = go.GetComponent<HallOfWarUI>();
        war.InitAllianceWar(false);
    }
    /// <summary>
    /// The defence view uses the AllianceWar2 prefab and passes true to InitAllianceWar.
    /// </summary>
    public void clickDefence()
    {
        GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceWar2");
        if (go == null) return;
        HallOfWarUI war = go.GetComponent<HallOfWarUI>();
        war.InitAllianceWar(true);
    }
}
