/*
 * Shows the detail view of one inbox mail and handles what the player can do with it.
 * InitMailPlayerInbox copies the server's mail record into fields. It then picks the sender icon,
 * title, body text and reward rows by the mail's branch type, and sets the reward button from the
 * mail state. Each button handler opens the small loading indicator and sends a request. The
 * replies come back through the four Game.Instance events subscribed in Awake, whose handlers
 * close the indicator and update this view or switch panels. MailId, curGroupId, curArgId,
 * curAllianceId and the tower coordinates carry values from init to those later clicks and
 * replies.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 处理信件收件箱详细信息
/// </summary>
public class MailPlayerInbox : MonoBehaviour {

    //主界面背景图片
    public UITexture MainBgIcon;
    /// <summary>
    /// 邮件id
    /// </summary>
    public long MailId;
    /// <summary>
    /// 邮件类型
    /// </summary>
    public UILabel MailTypeLabel;
    /// <summary>
    /// 邮件标题
    /// </summary>
    public UILabel MailTitleLabel;
    /// <summary>
    /// 邮件标题2
    /// </summary>
    public UILabel MailSubtTitleLab;
    /// <summary>
    /// 邮件时间
    /// </summary>
    public UILabel MailTimeLabel;
    /// <summary>
    /// 邮件日期
    /// </summary>
    public UILabel MailTimeLabel2;
    /// <summary>
    /// 邮件描述
    /// </summary>
    public UILabel MailDecLabel;
    /// <summary>
    /// 全服邮件描述
    /// </summary>
    public UILabel AllServerMailDecLabel;
    /// <summary>
    /// 奖励部分具体显示
    /// </summary>
    public GameObject ObjTableParent;
    /// <summary>
    /// 获得奖励的表
    /// </summary>
    public GameObject GetTableParent;
    /// <summary>
    /// 附件列表
    /// </summary>
    public GameObject PrizeObj;
    /// <summary>
    /// INBOX界面
    /// </summary>
    public GameObject InboxInfo;
    /// <summary>
    /// 发件人头像
    /// </summary>
    public UITexture FromHeadIcon;
    /// <summary>
    /// 加入联盟
    /// </summary>
    public UIButton JoinAllianceBtn;

    //领取奖励按钮
    public UIButton GetRewardBtn;
    //领取奖励按钮文本
    public UILabel GetRewardBtnLab;

    /// <summary>
    /// 当前的联盟ID
    /// </summary>
    private long curAllianceId;
    /// <summary>
    /// 当前组id
    /// </summary>
    private int curGroupId;
    /// <summary>
    /// 当前分组info
    /// </summary>
    private long curArgId;
    /// <summary>
    /// 状态 已发送 未发送
    /// </summary>
    private int mailState;
    //邮件标记
    private int MailMark;

    /// <summary>
    /// 划线菜单选项
    /// </summary>
    private int MailChildType;

    /// <summary>
    /// Set only by a tower-base mail in InitMailPlayerInbox and read back by OnClickTowerPoint,
    /// which passes them through World.TransformViewUnitToUnit before jumping there; they stay 0
    /// until such a mail is loaded.
    /// </summary>
    private int TowerUnitX;
    private int TowerUnitY;

    /// <summary>
    /// Replaced by the record passed to InitMailPlayerInbox; every later handler reads accessory
    /// and reward data from this cached record.
    /// </summary>
    private net_pb.S2CMaillInfo MailInfo = new net_pb.S2CMaillInfo();

    #region INIT
    /// <summary>
    /// Subscribing here, before any mail is loaded, lets replies be handled for as long as this
    /// object lives; Game.Instance outlives the panel, so each handler added here must be removed
    /// in OnDestroy.
    /// </summary>
    void Awake() {        
        if (MainBgIcon != null) {
            MainBgIcon.mainTexture = GameAssetCache.LoadTexture(@"Textures/MailInfoImage/TY-daditu", false, true, true);
        }

        Game.Instance.MailDeleteOnce += S2CMailDeleteOnceSuccess;
        Game.Instance.MailGetRewardEvent += S2CMailGetReward;
        Game.Instance.AllianceJoinOrCreate += AllianceJoin;
        Game.Instance.S2CGetCVEvent += GetCV;
    }

    /// <summary>
    /// Removes the same four handlers added in Awake; adding an event in one place and not the
    /// other would leave Game.Instance calling a destroyed component.
    /// </summary>
    void OnDestroy() {
        Game.Instance.MailDeleteOnce -= S2CMailDeleteOnceSuccess;
        Game.Instance.MailGetRewardEvent -= S2CMailGetReward;
        Game.Instance.AllianceJoinOrCreate -= AllianceJoin;
        Game.Instance.S2CGetCVEvent -= GetCV;
    }

    /// <summary>
    /// 联盟加入成功，客户端加载联盟主界面
    /// </summary>
    void AllianceJoin() {
        // AllianceJoinOrCreate carries no mail id, so this runs for any alliance join reported
        // while the panel exists and replaces every open panel, this one included, with the
        // alliance main UI.
        LittleLoading.Close();
        // close all open panel in WorldUIMain and open AllianceMainUI
        WorldUIMain.Instance.CloseAllUIPanel();
        WorldUIMain.Instance.OpenMainFuncUIPanel("Prefabs/Alliance/AllianceMainUI");
    }
    /// <summary>
    /// 检查是否能够获得该CV
    /// </summary>
    /// <param name="CVid">CV的id</param>
    /// <returns></returns>
    private bool CheckIsBuyCv(int CVid) {
        // Ways 1 and 2 fall through to return false, and every other way returns true; e.g. way 3
        // returns true, so GetCV goes on to show the success panel, while way 1 makes it stop.
        bool IsBuyCvWay = false;
        int way = ExlField_CVData.GetCvBuyWay(CVid);
        switch (way) {
            case 1:     //钻石购买
            case 2:
                break;
            default:
                return true;
        }
        return IsBuyCvWay;
    }
    /// <summary>
    /// CV获得
    /// </summary>
    /// <param name="infoId"></param>
    private void GetCV(int infoId) {

        // S2CGetCVEvent is global, so this runs for any CV grant reported while this panel is
        // alive, and the loading indicator is closed even when the CV is then skipped.
        LittleLoading.Close();
        if (!CheckIsBuyCv(infoId)) {  // 不能获得该CV, 直接跳过
            return;
        }

        // If the CV table has no row for infoId, nothing is shown and no panels are closed.
        ExlRow row = ExlDataMgr.CVData.GetRowById(infoId);
        if (row != null) {
            WorldUIMain.Instance.CloseAllUIPanel();
            WorldUIMain.Instance.CloseAllWindows();
            GameObject go = (GameObject)GameAssetCache.LoadPrefab(@"Prefabs/Base/CVGetSuccessPanel", false, true, true);
            GameObject go1 = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, go);
            go1.GetComponent<CVGetSuccessUI>().Init(row);
            // Message 222 is pushed with the CV's image id as its argument after the success panel
            // has been added under the centre city UI.
            Singleton<MessageTotalMgr>.Instance.PushMessage(222, false, row.GetRowField(ExlField_CVData.CVImageID));
        }
    }
    /// <summary>
    /// 领取奖励
    /// </summary>
    private void S2CMailGetReward() {
        LittleLoading.Close();
        // The reward event carries no mail id, so the mail manager is updated with the group, arg
        // and id this panel cached in InitMailPlayerInbox.
        Game.MailMgr.GetRewardUpdateState(curGroupId,curArgId,MailId);
        // 1 is the same state InitMailPlayerInbox checks to show the collected look, so the field
        // matches what the button now shows.
        mailState = 1;
        if (GetRewardBtn != null) {
            GetRewardBtn.isEnabled = false;
        }
        if (GetRewardBtnLab != null) {
            // 142/255 ≈ 0.557 on each channel gives a mid grey; the same colour and text 4812 are
            // set in InitMailPlayerInbox for mails already collected.
            GetRewardBtnLab.color = new Color(142.0f / 255.0f, 142.0f / 255.0f, 142.0f / 255.0f);
            GetRewardBtnLab.text = ExlDataMgr.GetText(4812);
        }
    }
    /// <summary>
    /// 初始化邮件内容
    /// </summary>
    public void InitMailPlayerInbox(net_pb.S2CMaillInfo info) {
        LittleLoading.Close();
        MailInfo = info;
        // MailTypeLabel, like MailTimeLabel, MailTimeLabel2, MailDecLabel and FromHeadIcon, is
        // used without a null check, so these must be assigned on the prefab.
        MailTypeLabel.text = ExlField_Mail.GetMailTypeName(MailInfo.branch_type);
        MailInfo = info;
        
        MailId = MailInfo.id;
        MailChildType = MailInfo.branch_type;
        // mailState decides in OnClickDeleteBtn whether deletion is refused; curGroupId and
        // curArgId are passed back to the mail manager on reward and on delete.
        mailState = MailInfo.state;
        curGroupId = MailInfo.group;
        curArgId = MailInfo.arg;

        // Hidden first so that only the full-server branch without rewards turns it back on.
        if (AllServerMailDecLabel != null) {
            AllServerMailDecLabel.gameObject.SetActive(false);
        }

        string FromHeadIconpath;
        // 联盟的组id
        int AllianceGroup = 11;
        // 邮寄的组id
        int CurrGroup = 12;
        // Groups 11 and 12 load the sender's avatar from Textures/HeadIcons/ plus from_avatar;
        // every other group uses the icon configured for the branch type.
        if (curGroupId == AllianceGroup || curGroupId == CurrGroup) {
            FromHeadIconpath = "Textures/HeadIcons/" + MailInfo.from_avatar;
            FromHeadIcon.mainTexture = GameAssetCache.LoadTexture(FromHeadIconpath, false, true, true);
        } else {
            string path = ExlField_Mail.GetMailIcon(MailInfo.branch_type);
            FromHeadIcon.mainTexture = GameAssetCache.LoadTexture(path,false, true, true);
        }

        if (MailTitleLabel != null) {
            // Player and full-server mails carry their own title from the server; every other type
            // uses the configured title, which the title-change branch below may overwrite.
            if (MailInfo.branch_type == (int)Mail_Type.Maill_Type_Player || MailChildType == (int)Mail_Type.Maill_Type_All || MailChildType == (int)Mail_Type.Maill_Type_All_Lottery) {
                MailTitleLabel.text = MailInfo.title;
            } else {
                MailTitleLabel.text = ExlField_Mail.GetMailTitle(MailChildType);
            }
        }

        //计算时间
        long date = info.time * 1000;
        // The server time is multiplied by 1000 before Game.FormatTime; both labels format the
        // same value, one as clock time and one as year/month/day.
        MailTimeLabel.text = Game.FormatTime(date, "HH:mm:ss");
		MailTimeLabel2.text = Game.FormatTime (date, "yy/MM/dd");

        //根据type 分类显示
        if (MailChildType == (int)Mail_Type.Maill_Type_CV_Behead)//CV被击杀的
        {
            // The chain is tested top down and the first matching type wins; a type matching none
            // gets the plain configured text. Here the name becomes "(key)value", e.g. key "ABC"
            // and value "Rex" give "(ABC)Rex".
            string name = "(" + MailInfo.accessory.name.key + ")" + MailInfo.accessory.name.value;
            MailDecLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType), name);
        }
        else if (MailInfo.branch_type == (int)Mail_Type.Maill_Type_Player)
        {
            MailDecLabel.text = MailInfo.content;
        }
        else if (MailInfo.branch_type == (int)Mail_Type.Maill_AllianceTreasureMaster)   //宝藏猎人邮件
        {
            MailDecLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType), MailInfo.accessory.name.key, MailInfo.accessory.name.value);
        } else if (MailChildType == (int)Mail_Type.Maill_Type_AllianceIN) {
            // Without an invite block, curAllianceId keeps its earlier value and this branch
            // leaves MailDecLabel unset.
            if (MailInfo.accessory.Invite != null) {
                curAllianceId = MailInfo.accessory.Invite.allianceId;
                string fromAllianceTag = "(" + MailInfo.accessory.Invite.allianceTag + ")" + MailInfo.accessory.Invite.allianceName;
                MailDecLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType), MailInfo.accessory.Invite.roleName, fromAllianceTag);
            }
            //控制是否有同意按钮
            if (MailInfo.button_state == false) {
                // button_state false enables the join button and true disables it; a null button
                // is skipped either way.
                if (JoinAllianceBtn != null) {
                    JoinAllianceBtn.isEnabled = true;
                }
            } else {
                if (JoinAllianceBtn != null) {
                    JoinAllianceBtn.isEnabled = false;
                }
            }
            //联盟海盗
        } else if (MailChildType == (int)Mail_Type.Maill_Type_AlliancePirate) {
            string name = ExlField_PirateData.GetPirateNameByID(MailInfo.accessory.rewards.pirate);
            string text = ExlField_Mail.GetMailText(MailChildType);
            MailDecLabel.text = string.Format(text, name);
            //创建了新联盟
        } else if (MailChildType == (int)Mail_Type.Maill_AllianceNew) {
            // An empty key drops the brackets: value "Nova" with key "" gives "Nova", with key
            // "X1" gives "(X1)Nova".
            string holder = string.IsNullOrEmpty(MailInfo.accessory.name.key) ? MailInfo.accessory.name.value : "(" + MailInfo.accessory.name.key + ")" + MailInfo.accessory.name.value;
            string content = ExlField_Mail.GetMailText(MailChildType);
            MailDecLabel.text = string.Format(content, holder);
            //联盟元帅称号通缉令2
        } else if (MailChildType == (int)Mail_Type.Maill_Title_LegatusReward) {
            // count.value is treated as a title id and turned into the title name that fills the
            // configured text.
            string playerName = ExlField_Title.GetTitleName(MailInfo.accessory.count.value);
            string text = ExlField_Mail.GetMailText(MailChildType);
            MailDecLabel.text = string.Format(text, playerName);
            //皇帝称号通缉令
        } else if (MailChildType == (int)Mail_Type.Maill_Title_Change) {
            // Rewrites the title set above, inserting name.value into the configured title;
            // MailTitleLabel is used here without the null check applied earlier.
            MailTitleLabel.text = string.Format(ExlField_Mail.GetMailTitle(MailChildType), MailInfo.accessory.name.value);
            string text = ExlField_Mail.GetMailText(MailChildType);
            MailDecLabel.text = string.Format(text, MailInfo.accessory.name.key, MailInfo.accessory.name.value);
            //世界警告
        } else if (MailChildType == (int)Mail_Type.Maill_Type_TowerBase) {
            string text = ExlField_Mail.GetMailText(MailChildType);
            // Kept in fields so OnClickTowerPoint can jump to the same point later.
            TowerUnitX = MailInfo.accessory.point.x;
            TowerUnitY = MailInfo.accessory.point.y;
            MailDecLabel.text = string.Format(text, TowerUnitX, TowerUnitY);
            //全服邮件
        } else if (MailChildType == (int)Mail_Type.Maill_Type_All || MailChildType == (int)Mail_Type.Maill_Type_All_Lottery) {
            //附件处理
            if (MailInfo.have_reward) {
                // With rewards, the reward table is shown and content goes into MailDecLabel;
                // without rewards, the table is hidden and content goes into AllServerMailDecLabel
                // instead.
                if (ObjTableParent != null) {
                    ObjTableParent.SetActive(true);
                }
                if (AllServerMailDecLabel != null) {
                    AllServerMailDecLabel.gameObject.SetActive(false);
                }
                MailDecLabel.text = MailInfo.content;
            } else {
                if (ObjTableParent != null) {
                    ObjTableParent.SetActive(false);
                }
                if (AllServerMailDecLabel != null) {
                    AllServerMailDecLabel.gameObject.SetActive(true);
                    AllServerMailDecLabel.text = MailInfo.content;
                }
            }
            //总动员 /宝藏联盟 /宝藏个人
        } else if (MailChildType == (int)Mail_Type.Maill_Type_ArmyMobilization || MailChildType == (int)Mail_Type.Maill_Type_AllianceTreasure || MailChildType == (int)Mail_Type.Maill_Type_PersonalTreasure) {
            //从配制表读取活动类型
            string activityTypeName = ExlField_EventInfo.GetEventTypeName(MailInfo.accessory.rewards.activityType,MailInfo.accessory.rewards.eventType);
            //增加参加活动获取的积分
            string integral = string.Empty;
            // arg picks the wording and is also its format argument: 1, 2 and 3 pick texts 133,
            // 134 and 135, anything above 3 picks 136 (e.g. arg 7 gives text 136 filled with 7),
            // and 0 or less leaves the points text empty.
            if (MailInfo.accessory.rewards.arg == 1) {
                integral = string.Format(ExlDataMgr.GetText(133), MailInfo.accessory.rewards.arg);
            } else if (MailInfo.accessory.rewards.arg == 2) {
                integral = string.Format(ExlDataMgr.GetText(134), MailInfo.accessory.rewards.arg);
            } else if (MailInfo.accessory.rewards.arg == 3) {
                integral = string.Format(ExlDataMgr.GetText(135), MailInfo.accessory.rewards.arg);
            } else if (MailInfo.accessory.rewards.arg > 3) {
                integral = string.Format(ExlDataMgr.GetText(136), MailInfo.accessory.rewards.arg);
            }
            MailDecLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType), activityTypeName, integral);
            //满足队长条件
        } else if (MailChildType == (int)Mail_Type.Maill_Type_TeamCaptain || MailChildType == (int)Mail_Type.Maill_Type_ActivtyVoucher || MailChildType == (int)Mail_Type.Maill_Type_CVGiftTicket
            || MailChildType == (int)Mail_Type.Maill_OpenBox_Ticket)//礼券活动
        {
            // These types fill the configured text with rewards.arg alone.
            MailDecLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType), MailInfo.accessory.rewards.arg);
        }
        //单人活动
        else if (MailChildType == (int)Mail_Type.Maill_In_Single
            || MailChildType == (int)Mail_Type.Maill_In_Single_Marketing
            || MailChildType == (int)Mail_Type.Maill_In_Single_Ext
            //群体活动
            || MailChildType == (int)Mail_Type.Maill_Door_To_Door_Marketing
            || MailChildType == (int)Mail_Type.Maill_Door_To_Door_Ext
            || MailChildType == (int)Mail_Type.Maill_Door_To_Door_Ext2
            //单人活动强化
            || MailChildType == (int)Mail_Type.Maill_Single_Strengthening
            || MailChildType == (int)Mail_Type.Maill_Single_Strengthening_Ext
            || MailChildType == (int)Mail_Type.Maill_Single_Strengthening_Ext2
            || MailChildType == (int)Mail_Type.Maill_Type_ForceAccompany || MailChildType == (int)Mail_Type.Maill_Type_ActivtySetOut || MailChildType == (int)Mail_Type.Maill_Type_ActivtyFast
            || MailChildType == (int)Mail_Type.Maill_Type_ActivtyStayLong || MailChildType == (int)Mail_Type.Maill_Type_ActivtyAccompany) {
            //从配制表读取活动类型
            string activityTypeName = ExlField_EventInfo.GetEventTypeName(MailInfo.accessory.rewards.activityType, MailInfo.accessory.rewards.eventType);
            // Activity mails fill the configured text with the event type name and the raw
            // rewards.arg, without the 133–136 wording used for mobilization and treasure mails.
            MailDecLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType), activityTypeName, MailInfo.accessory.rewards.arg);
            //默认显示
        } else {
            MailDecLabel.text = ExlField_Mail.GetMailText(MailChildType);
        }

        MailMark = MailInfo.mark;

        //根据奖励ID显示奖励

        MailRewardList();


        // The reward button is shown for every mail type and then enabled or greyed by state
        // below.
        if (GetRewardBtn != null) {
            GetRewardBtn.gameObject.SetActive(true);
        }

        //判断按钮状态
        if (info.state == 1) {
            // State 1 is the collected state that S2CMailGetReward also sets; any other state
            // enables collection with text 211.
            if (GetRewardBtn != null) {
                GetRewardBtn.isEnabled = false;
            }
            if (GetRewardBtnLab != null) {
                GetRewardBtnLab.color = new Color(142.0f / 255.0f, 142.0f / 255.0f, 142.0f / 255.0f);
                GetRewardBtnLab.text = ExlDataMgr.GetText(4812);
            }
        } else {
            if (GetRewardBtn != null) {
                GetRewardBtn.isEnabled = true;
            }
            if (GetRewardBtnLab != null) {
                GetRewardBtnLab.text = ExlDataMgr.GetText(211);
            }
        }


		// Delayed by 0.05 s so the table is repositioned after the rows built above are in the
		// hierarchy; MailRewardList schedules its own RefreshTable at 0.1 s.
		Invoke("ResetPos",0.05f);
    }

	#region OnClick Miracle Tower WarningBase
	/// <summary>
	/// 世界提示 瘟疫发现 跳转
	/// </summary>
	public void OnClickTowerPoint(){
        // Only tower-base mails store coordinates, so for any other type the click does nothing.
        if (MailChildType == (int)Mail_Type.Maill_Type_TowerBase) {
			WorldUIMain.Instance.CloseAllUIPanel();
			List<int> buildingTypeList = new List<int> ();
			buildingTypeList.Add((int)WorldUIMain.L_M_WORLD);
			buildingTypeList.Add((int)WorldUIMain.S_M_WORLD_INNER);
			// The scene switch to the large and inner world maps comes before the move, so the
			// jump happens on the world view.
			WorldUIMain.Instance.OnSceneChange(buildingTypeList, true);
			// moveto tower
			WorldUnit unit = World.TransformViewUnitToUnit(TowerUnitX, TowerUnitY);
			WorldUIMain.Instance.GotoPositionByUnit(unit.x, unit.y);
		}
	}
	#endregion

    /// <summary>
    /// 表动态调整中心
    /// </summary>
    private void ResetPos() {
		if (ObjTableParent != null) {
			// The table is repositioned first so the scroll view can reset, clamp and reclip
			// against the new content size; the table's parent must carry a UIScrollView.
			ObjTableParent.GetComponent<UITable> ().Reposition ();
			ObjTableParent.transform.parent.gameObject.GetComponent<UIScrollView> ().ResetPosition ();
			ObjTableParent.transform.parent.gameObject.GetComponent<UIScrollView> ().RestrictWithinBounds(true);
			ObjTableParent.transform.parent.gameObject.GetComponent<UIScrollView> ().ResetClipping();
		}
    }

    /// <summary>
    /// 获取附件list
    /// </summary>
    private void MailRewardList() {
        // count runs across both loops below, so rows are named in insertion order; e.g. two gifts
        // then three items give item0 to item4.
        int count = 0;//位置
        //根据类型解析奖励的数据显示
        if (MailChildType == (int)Mail_Type.Maill_Type_SystemByCheck    //普通XX奖励2
            || MailChildType == (int)Mail_Type.Maill_In_Single            //单人活动
            || MailChildType == (int)Mail_Type.Maill_In_Single_Marketing  //单人活动触点
            || MailChildType == (int)Mail_Type.Maill_In_Single_Ext
            || MailChildType == (int)Mail_Type.Maill_Type_ArmyMobilization    //总动员
            || MailChildType == (int)Mail_Type.Maill_Door_To_Door_Marketing//群体活动
            || MailChildType == (int)Mail_Type.Maill_Door_To_Door_Ext
            || MailChildType == (int)Mail_Type.Maill_Door_To_Door_Ext2
            || MailChildType == (int)Mail_Type.Maill_Type_AllianceTreasure
            || MailChildType == (int)Mail_Type.Maill_Single_Strengthening
            || MailChildType == (int)Mail_Type.Maill_Single_Strengthening_Ext //单人强化扩展
            || MailChildType == (int)Mail_Type.Maill_Single_Strengthening_Ext2
            || MailChildType == (int)Mail_Type.Maill_Type_PersonalTreasure
            || MailChildType == (int)Mail_Type.Maill_Type_ForceAccompany
            || MailChildType == (int)Mail_Type.Maill_Type_ActivtySetOut
            || MailChildType == (int)Mail_Type.Maill_Type_ActivtyFast
            || MailChildType == (int)Mail_Type.Maill_Type_ActivtyStayLong
            || MailChildType == (int)Mail_Type.Maill_Type_ActivtyAccompany
            || MailChildType == (int)Mail_Type.Maill_Type_TeamCaptain
            || MailChildType == (int)Mail_Type.Maill_Type_CVGiftTicket
            || MailChildType == (int)Mail_Type.Maill_Type_ActivtyVoucher
            || MailChildType == (int)Mail_Type.Maill_Type_AlliancePirate
            || MailChildType == (int)Mail_Type.Maill_OpenBox_Ticket
            || MailChildType == (int)Mail_Type.Maill_Type_Pirate_Bigger

            #region Dragon Boat Rankings
            || MailChildType == (int)Mail_Type.Maill_DBR_1st
            || MailChildType == (int)Mail_Type.Maill_DBR_2nd
            || MailChildType == (int)Mail_Type.Maill_DBR_3rd
            || MailChildType == (int)Mail_Type.Maill_DBR_100
            || MailChildType == (int)Mail_Type.Maill_NotOverbite
            || MailChildType == (int)Mail_Type.Maill_PledgeGift
            || MailChildType == (int)Mail_Type.Maill_AdvGift
            #endregion

            #region WarFire Rankings
            || MailChildType == (int)Mail_Type.WF_Rankings_Inbox
            || MailChildType == (int)Mail_Type.WF_Rankings_Blessing
            #endregion

			#region Hero
            || MailChildType == (int)Mail_Type.Maill_Hero_Reward1
            || MailChildType == (int)Mail_Type.Maill_Hero_Reward2
            || MailChildType == (int)Mail_Type.Maill_TITLE
            || MailChildType == (int)Mail_Type.Maill_Hero_Role
			#endregion

            || MailChildType == (int)Mail_Type.Maill_Type_All
            || MailChildType == (int)Mail_Type.Maill_Type_All_Lottery
			|| MailChildType == (int)Mail_Type.Maill_TaxGold //交税奖励
            || MailChildType == (int)Mail_Type.Maill_Esk_Tide
			) {
            // Only the types listed above build reward rows; for any other type PrizeObj keeps its
            // prefab state and no RefreshTable is scheduled.
            if (PrizeObj != null) {
                PrizeObj.SetActive(true);
            }
            /***拿表外层列表**/
            GameObject objTemp = (GameObject)GameAssetCache.LoadPrefab(@"Prefabs/Mail/MailPlayerInboxGetList", false, true, true);
            // The row prefab is loaded before these checks; a missing table parent or reward block
            // ends the method with no rows and no refresh scheduled.
            if (GetTableParent == null) {
                return;
            }
            if (MailInfo.accessory.rewards == null) {
                return;
            }


            //联盟奖励
            if (MailInfo.accessory.rewards.gifts == null && MailInfo.accessory.rewards.rewards == null) {
                return;
            }

            // Gift entries are quality ids; a 0 ends the gift loop, so entries after the first 0
            // are ignored.
            foreach (int giftNum in MailInfo.accessory.rewards.gifts) {
                if (giftNum == 0) {
                    break;
                }
                GameObject tmp = NGUITools.AddChild(GetTableParent, objTemp);
                MailRewardItem item = tmp.GetComponent<MailRewardItem>();
                // Scans AllianceGift by index up to and including GetRowCount, skipping null rows,
                // and takes the first row whose QualityID equals the entry; its GiftID supplies
                // icon and name, and the count is always 1.
                for (int i = 0; i <= ExlDataMgr.AllianceGift.GetRowCount(); i++) {
                    ExlRow row = ExlDataMgr.AllianceGift.GetRowByIndex(i);
                    if (row == null) {
                        continue;
                    }
                    if ((int)row.GetRowField(ExlField_AllianceGift.QualityID) == giftNum) {
                        int id = (int)row.GetRowField(ExlField_AllianceGift.GiftID);
                        string fileName = ExlField_AllianceGift.GetGiftIcon(id);
                        item.SetIcon(fileName);
                        item.SetName(ExlField_AllianceGift.GetGiftName(id),ExlField_Item.GetItemQua(id));
                        item.SetCount(1);
                        tmp.name = "item" + count;
                        count++;
                        break;
                    }
                }
            }



            //物品兑换
            foreach (net_pb.PBReward reward in MailInfo.accessory.rewards.rewards) {
                GameObject tmp = NGUITools.AddChild(GetTableParent, objTemp);
                MailRewardItem item = tmp.GetComponent<MailRewardItem>();
                // arg1 is the item id used for the icon, the background and the item type.
                string fileName = ExlField_Item.GetItemRes((int)reward.arg1);
                item.SetIcon(fileName);

                //物品底图
                int iTemQua = ExlField_Item.GetDiTu((int)reward.arg1);
                item.SetBgIcon(iTemQua);

                int itemType = ExlField_Item.GetItemType((int)reward.arg1);
                // For titles, boxes, gathering time, growth, skins and head frames, arg2 feeds the
                // name lookup and the count shows 1; for other items arg2 is the count, e.g. arg2
                // 50 shows the base name with 50.
                if (itemType == (int)EnumItemType.Title || itemType == (int)EnumItemType.Box || itemType == (int)EnumItemType.Gatheringtime ||
                    itemType == (int)EnumItemType.GrowType || itemType == (int)EnumItemType.UnitSkin || itemType == (int)EnumItemType.BuildingSkin
                    || itemType == (int)EnumItemType.BossSkin || itemType == (int)EnumItemType.ParticleSkin || itemType == (int)EnumItemType.HeadFrame) {
                    item.SetName(ExlField_Item.GetItemName((int)reward.arg1, (int)reward.arg2), ExlField_Item.GetItemQua((int)reward.arg1));
                    item.SetCount(1);
                } else {
                    item.SetName(ExlField_Item.GetItemName((int)reward.arg1, 0), ExlField_Item.GetItemQua((int)reward.arg1));
                    item.SetCount(reward.arg2);
                }
                tmp.name = "item" + count;
                count++;
            }
            // Repositions the table 0.1 s later, once the rows added this frame are in place.
            Invoke("RefreshTable", 0.1f);
        }
    }

    /// <summary>
    /// 刷新表现
    /// </summary>
    private void RefreshTable() {
		if (GetTableParent != null) {
			GetTableParent.GetComponent<UITable> ().Reposition ();
		}
    }

    #endregion

    #region ONCLICK
    /// <summary>
    /// 删除邮件
    /// </summary>
    public void OnClickDeleteBtn() {
        //区分已发送未发送
        if (mailState == (int)MailState.Maill_State_NoSend) {
            // Mails in the not-sent state cannot be deleted and only show message -11215; any
            // other state asks for confirmation with text 1466 and deletes in ClickDelete2.
            Singleton<MessageTotalMgr>.Instance.PushMessage(-11215, false);
            //弹提示框
        } else {
            MessageCase mc = new MessageCase();
            mc.Show(ExlDataMgr.GetText(1466), WorldUIMain.Instance.CenterCityUI, ClickDelete2, null, null, null,string.Empty,0);
        }
    }
    void ClickDelete2(object obj) {
        // The group UI is told about the deletion before the request is sent, so the list changes
        // without waiting for the server.
        if (MailGroupUI.Instance != null) {
            MailGroupUI.Instance.DeleteClickAfter(curGroupId, curArgId);
        }
        Game.MailMgr.MailOnceDelete(MailId);
    }
    void S2CMailDeleteOnceSuccess(net_pb.PBLongs ays) {
        // The delete event is shared with other views, so only a reply whose id list holds this
        // mail closes the indicator and this panel.
        if (!ays.ids.Contains(MailId)) return;
        LittleLoading.Close();
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
    }
    /// <summary>
    /// 点击分享邮件
    /// </summary>
    public void OnClickShareBtn() {
        LittleLoading.Open(20);
        GameSendMsg.MailShare(MailId);
    }


    /// <summary>
    /// 领取奖励
    /// </summary>
    public void OnClickGetBtn() {
        LittleLoading.Open(20);
        // The reward items are handed to GetResAndGoosMgr right after sending, not in
        // S2CMailGetReward; greying the button waits for the server reply.
        GameSendMsg.MailDeliverReward(MailId);
        if (MailInfo.accessory.rewards != null && MailInfo.accessory.rewards.rewards != null && MailInfo.accessory.rewards.rewards.Count > 0) {
            // Runs only when the mail has at least one item reward; gift-only mails skip both the
            // flag and the item update.
            Singleton<Game>.Instance.IsOpenByLevelUp = false;
            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(MailInfo.accessory.rewards.rewards);
        }
    }

    /// <summary>
    /// 点击加入联盟  
    /// </summary>
    public void OnClickJoinAllianceBtn() {
        LittleLoading.Open(20f);
        // curAllianceId is set only by an alliance-invite mail; a successful join is handled by
        // AllianceJoin, which switches to the alliance main UI.
        GameSendMsg.C2S_MailJoinAlliance(MailId, curAllianceId);
    }

    #endregion
}
