using UnityEngine;
using System;
using net_pb;
/// <summary>
/// Summary widget for the world and alliance chat channels. It shows the last two lines of each
/// channel, the unread message count and the online friend count. It also forwards cached chat
/// messages once their delay has passed.
/// </summary>
public class ChatUI : MonoBehaviour
{

    public GameObject Chattips;
    public GameObject ListParent;
    public UICenterOnChild uiCenterOnChild;
    public GameObject KingdomPanel;
    public UILabel KingdomMessage1;
    public UILabel KingdomMessage2;
    public UISprite KingdomFlag;
    public GameObject AlliancePanel;
    public UILabel AllianceMessage1;
    public UILabel AllianceMessage2;
    public UISprite AllianceFlag;
    public UILabel BtnLabel;
    public UILabel MessageNum;
    public UILabel OnLineNum;
    public GameObject MessageAnimation;
    public GameObject Messageicon;
    public GameObject ContactAnimation;
    public GameObject ContactIcon;


    private bool JoinAlliance = false;
    private Vector3 Gridposition;
    /// <summary>
    /// Flash colour. The label text alternates between this and Colored every half second while a
    /// flash timer runs.
    /// </summary>
    Color ShanShuo = new Color(206f / 255f, 254f / 255f, 246f / 255f);
    Color Colored = new Color(27f / 255f, 211f / 255f, 226f / 255f);
    /// <summary>
    /// Flash timers in seconds. 1 and 3 drive the world lines, 2 and 4 drive the alliance lines. A
    /// label is only recoloured while its timer is above zero.
    /// </summary>
    float ShanTime1 = 0;
    float ShanTime2 = 0;
    float ShanTime3 = 0;
    float ShanTime4 = 0;
    /// <summary>
    /// Running count of online friends, the local player included. That is why every display of it
    /// shows online - 1.
    /// </summary>
    private int online = 0;//在线人数

    /// <summary>
    /// 1 means the alliance panel is showing and 0 means the world panel is. Only these two values
    /// are handled.
    /// </summary>
    private int curBtnState = 1;            //记录当前按钮状态

    ChatCacheStruct _ChatCacheMsg;
    /// <summary>
    /// Forwarding delay. It is replaced in Start by config arg 113 multiplied by 1000, so the
    /// config value of 1.5 becomes 1500.
    /// </summary>
    float _TransMsgTime = 1000f;

    private static ChatUI _instance;


    /// <summary>
    /// Event subscriptions follow enable and disable. The language event is the exception: it is
    /// added here but removed only in OnDestroy, so each disable and enable cycle adds one more
    /// handler.
    /// </summary>
    private void OnEnable()
    {
        Singleton<Game>.Instance.ChatUpdate += ChatUpdate;
        Singleton<Game>.Instance.AllianceJoinOrCreate += InitChatUI;
        Singleton<Game>.Instance.KingdomChatUpdate += KingdomChatUpdate;
        Singleton<Game>.Instance.OnlineUpdate += Online;
        Singleton<Game>.Instance.FriendDelete += DeleteFriend;
        Singleton<Game>.Instance.FriendUpdate += FriendUpdate;
        Singleton<Game>.Instance.ChangeMessageNum += ShowMessageNum;
        Singleton<Game>.Instance.ChangeRoomMessageNum += ShowRoomMessageNum;
        Singleton<Game>.Instance.ChangeOnlineNum += ShowOnline;
        Singleton<Game>.Instance.FriendBeiyaoqingUpdate += ShowAccept;
        Singleton<Game>.Instance.AllianceMessageClear += AlliancemessageClear;
        Singleton<Game>.Instance.AllianceChatUpdate += AllianceChatUpdate;
        Singleton<Game>.Instance.AllianceDisMiss += AllianceDisMiss;
        Singleton<Game>.Instance.AllianceLeave += AllianceDisMiss;
        Singleton<Game>.Instance.ChangeLanguageEvt += chatChangeLanguage;
    }

  public static ChatUI Instance
    {
        get
        {
            return _instance;
        }
  }
 
	void Start ()
	{
		
		// The instance is set in Start, not in Awake. Until the first frame, Instance returns
		// null, and SetPoaition does nothing in that case.
		_instance = this;

        uiCenterOnChild.onFinished += GetPanelType;
        InitChatUI();
        GetKingdomChat();
        InitBtns();

        string strValue = ExlField_GameConfig.GetArg1(113);
        // float.Parse throws if the config text is not a number, and the rest of Start has already
        // run by then. The result is compared against Game.GetServerTimeMs() minus BeginTime,
        // so both must be in the same unit.
        _TransMsgTime = (float.Parse(strValue)) * 1000;
    }

    /// <summary>
    /// Scrolls the centred panel to alliance if the player is in one, otherwise to world. It is
    /// invoked with a 0.1 s delay from InitChatUI.
    /// </summary>
    void SetPoaition()
    {
        if (Instance!=null)
        {
            if (Game.AlliancesMgr.AllianceState == true)
            {
                Instance.ChangeChatTable(1);
            }
            else
            {
                Instance.ChangeChatTable(0);
            }
        }
    }
    void OnDestroy() 
    {
        uiCenterOnChild.onFinished -= GetPanelType;
        Singleton<Game>.Instance.ChangeLanguageEvt -= chatChangeLanguage;
    }

	void OnDisable()
	{
        Singleton<Game>.Instance.ChatUpdate -= ChatUpdate;
        Singleton<Game>.Instance.AllianceJoinOrCreate -= InitChatUI;
        Singleton<Game>.Instance.KingdomChatUpdate -= KingdomChatUpdate;
        Singleton<Game>.Instance.OnlineUpdate -= Online;
        Singleton<Game>.Instance.FriendDelete -= DeleteFriend;
        Singleton<Game>.Instance.FriendUpdate -= FriendUpdate;
        Singleton<Game>.Instance.ChangeMessageNum-=ShowMessageNum;
        Singleton<Game>.Instance.ChangeRoomMessageNum -= ShowRoomMessageNum;
        Singleton<Game>.Instance.ChangeOnlineNum-=ShowOnline;
        Singleton<Game>.Instance.FriendBeiyaoqingUpdate -= ShowAccept;
        Singleton<Game>.Instance.AllianceMessageClear -= AlliancemessageClear;
        Singleton<Game>.Instance.AllianceChatUpdate -= AllianceChatUpdate;
        Singleton<Game>.Instance.AllianceDisMiss -= AllianceDisMiss;
        Singleton<Game>.Instance.AllianceLeave -= AllianceDisMiss;
    }
	void Update () 
	{
        // The cache is drained before the flash timers are updated. It runs every frame, including
        // frames with nothing to flash.
        ProcessChatMessageCache();

	    // Each timer starts at 3 and gives six half-second bands that alternate Colored and
	    // ShanShuo. Each band is checked only on the frame it is reached, so the last colour set
	    // is ShanShuo.
	    if(ShanTime1>0)
	    {
            ShanTime1 = ShanTime1 - Time.deltaTime;
            if(ShanTime1>2.5f)
            {
                KingdomMessage2.color = Colored;
            }
            else if(ShanTime1>2f)
            {
                KingdomMessage2.color = ShanShuo;
            }
            else if(ShanTime1>1.5f)
            {
                KingdomMessage2.color = Colored;
            }
            else if(ShanTime1>1)
            {
                KingdomMessage2.color = ShanShuo;
            }
            else if(ShanTime1>0.5f)
            {
                KingdomMessage2.color = Colored;
            }
            else if(ShanTime1>0)
            {
                KingdomMessage2.color = ShanShuo;
            }
	    }
        if (ShanTime3 > 0)
        {
            ShanTime3 = ShanTime3 - Time.deltaTime;
            if (ShanTime3 > 2.5f)
            {
                KingdomMessage1.color = Colored;
            }
            else if (ShanTime3 > 2f)
            {
                KingdomMessage1.color = ShanShuo;
            }
            else if (ShanTime3 > 1.5f)
            {
                KingdomMessage1.color = Colored;
            }
            else if (ShanTime3 > 1)
            {
                KingdomMessage1.color = ShanShuo;
            }
            else if (ShanTime3 > 0.5f)
            {
                KingdomMessage1.color = Colored;
            }
            else if (ShanTime3 > 0)
            {
                KingdomMessage1.color = ShanShuo;
            }
        }

        if (ShanTime2 > 0)
        {
            ShanTime2 = ShanTime2 - Time.deltaTime;
            if (ShanTime2 > 2.5f)
            {
                AllianceMessage2.color = Colored;
            }
            else if (ShanTime2 > 2f)
            {
                AllianceMessage2.color = ShanShuo;
            }
            else if (ShanTime2 > 1.5f)
            {
                AllianceMessage2.color = Colored;
            }
            else if (ShanTime2 > 1)
            {
                AllianceMessage2.color = ShanShuo;
            }
            else if (ShanTime2 > 0.5f)
            {
                AllianceMessage2.color = Colored;
            }
            else if (ShanTime2 > 0)
            {
                AllianceMessage2.color = ShanShuo;
            }
        }
        if (ShanTime4 > 0)
        {
            ShanTime4 = ShanTime4 - Time.deltaTime;
            if (ShanTime4 > 2.5f)
            {
                AllianceMessage1.color = Colored;
            }
            else if (ShanTime4 > 2f)
            {
                AllianceMessage1.color = ShanShuo;
            }
            else if (ShanTime4 > 1.5f)
            {
                AllianceMessage1.color = Colored;
            }
            else if (ShanTime4 > 1)
            {
                AllianceMessage1.color = ShanShuo;
            }
            else if (ShanTime4 > 0.5f)
            {
                AllianceMessage1.color = Colored;
            }
            else if (ShanTime4 > 0)
            {
                AllianceMessage1.color = ShanShuo;
            }
        }
	}

    /// <summary>
    /// 逐条处理缓冲区消息
    /// </summary>
    public void ProcessChatMessageCache()
    {
        // A null list and an empty list are both treated as nothing to send.
        if (Game.ChatMgr.ChatCacheList == null || Game.ChatMgr.ChatCacheList.Count == 0)
        {
            return;
        }


        for (int i = 0; i < Game.ChatMgr.ChatCacheList.Count; i++)
        {
            _ChatCacheMsg = Game.ChatMgr.ChatCacheList[i];
            if (_ChatCacheMsg == null)
            {
                // RemoveAt while looping forward without decrementing i skips the entry that
                // shifts into slot i. That entry is handled on the next frame instead.
                Game.ChatMgr.ChatCacheList.RemoveAt(i);
                continue;
            }

            // The message is kept until its age reaches _TransMsgTime. For example, with BeginTime
            // 10000 and a delay of 1500, it is sent from server time 11500 on.
            if (Game.GetServerTimeMs() - _ChatCacheMsg.BeginTime < _TransMsgTime)
            {
                continue;
            }

            // The message is sent first and removed afterwards. If the send throws, the message
            // stays cached and is tried again next frame.
            GameSendMsg.C2SChatTransSend(_ChatCacheMsg.Message);
            Game.ChatMgr.ChatCacheList.RemoveAt(i);            
        }
    }


    private void InitChatUI()
	{
        // The button label and state are reset first, so they match the current alliance
        // membership before the lines are rebuilt.
        AllianceJoinOrCreatSucc();

		if (Game.AlliancesMgr.AllianceState == false)
		{
			JoinAlliance = false;
            AllianceMessage1.text = ExlDataMgr.GetText(1873);
            AllianceMessage2.text = string.Empty;
		}
		else
		{
			JoinAlliance = true;
			AllianceMessage1.text = string.Empty;

            // Replays the whole alliance history. Each line shifts line 2 into line 1, so the
            // label pair ends with the last two messages. With one message, line 1 gets whatever
            // line 2 held before, which is empty only on a first call.
            foreach (PBChatMessage info in Game.ChatMgr.AllianceChatList)
            {
                AllianceMessage1.text = AllianceMessage2.text;
                if (info.aliance_tag == string.Empty)
                {
                    AllianceMessage2.text = "[" + ExlDataMgr.GetText(1013) + "]" + info.role_name + ": " + GetContent(info);

                }
                else
                {
                    AllianceMessage2.text = "[" + ExlDataMgr.GetText(1013) + "](" + info.aliance_tag + ") " + info.role_name + ": " + GetContent(info);

                }

            }


		}
        ShowOnline();
        ShowAccept();
        // Delayed so that the NGUI centring runs after layout has settled.
        Invoke("SetPoaition", 0.1f);
    }

    private void AllianceChatUpdate(PBChatRecord messages)
    {
        // Rebuilds from the stored list and ignores the messages argument.
        foreach (PBChatMessage info in Game.ChatMgr.AllianceChatList)
        {
            AllianceMessage1.text = AllianceMessage2.text;
            if (info.aliance_tag == string.Empty)
            {
                AllianceMessage2.text = "["+ExlDataMgr.GetText(1013)+ "]" + info.role_name + ": " + GetContent(info);

            }
            else
            {
                AllianceMessage2.text = "[" + ExlDataMgr.GetText(1013) + "](" + info.aliance_tag + ") " + info.role_name + ": " + GetContent(info);

            }

        }
    }

    private void KingdomChatUpdate(PBChatRecord info)
    {
        GetKingdomChat();
    }

    void GetKingdomChat()
    {
        // Keeps the last two world messages in the same way. Line 1 is not cleared first, so
        // repeated calls carry the old line 2 into it.
        foreach (PBChatMessage info in Game.ChatMgr.KingdomChatList)
        {
            KingdomMessage1.text = KingdomMessage2.text;
            if (info.aliance_tag == string.Empty)
            {
                KingdomMessage2.text = "[" + ExlDataMgr.GetText(1844) + "]" + info.role_name + ": " + GetContent(info);

            }
            else
            {
                KingdomMessage2.text = "[" + ExlDataMgr.GetText(1844) + "](" + info.aliance_tag + ") " + info.role_name + ": " + GetContent(info);

            }

        }
    }

    /// <summary>
    /// Re-runs both channel replays so that the translated channel names are shown.
    /// </summary>
    void chatChangeLanguage()
    {
        GetKingdomChat();
        foreach (PBChatMessage info in Game.ChatMgr.AllianceChatList)
        {
            AllianceMessage1.text = AllianceMessage2.text;
            if (info.aliance_tag == string.Empty)
            {
                AllianceMessage2.text = "[" + ExlDataMgr.GetText(1013) + "]" + info.role_name + ": " + GetContent(info);

            }
            else
            {
                AllianceMessage2.text = "[" + ExlDataMgr.GetText(1013) + "](" + info.aliance_tag + ") " + info.role_name + ": " + GetContent(info);

            }

        }
    }

	void ChatUpdate(PBChatMessage info)
	{
        // type 1 is world, 2 is alliance and 4 is contact. Other types are ignored. The line that
        // moves down inherits the remaining flash time of the line above it.
        if (info.type == 1)
        {
            ShanTime3 = ShanTime1;
            ShanTime1 = 3;
            KingdomMessage1.text = KingdomMessage2.text;
                if (info.aliance_tag == string.Empty)
                {
                    KingdomMessage2.text = "[" + ExlDataMgr.GetText(1844) + "]" + info.role_name + ": " + GetContent(info);

                }
                else
                {
                    KingdomMessage2.text = "[" + ExlDataMgr.GetText(1844) + "](" + info.aliance_tag + ") " + info.role_name + ": " + GetContent(info);

                }
             
        }
        else if (info.type == 2)
        {
            ShanTime4 = ShanTime2;
            ShanTime2 = 3;
            AllianceMessage1.text = AllianceMessage2.text;
                if (info.aliance_tag == string.Empty)
                {
                    AllianceMessage2.text = "[" + ExlDataMgr.GetText(1013) + "]" + info.role_name + ": " + GetContent(info);

                }
                else
                {
                    AllianceMessage2.text = "[" + ExlDataMgr.GetText(1013) + "](" + info.aliance_tag + ") " + info.role_name + ": " + GetContent(info);

                }

              
        }
        else if (info.type == 4)
        {
            // The unread badge is private chats, plus pending invitations received, plus chat room
            // messages.
            MessageNum.text = (Game.ChatMgr.ContactChatCount + Game.FriendMgr.BeiyaoqingList.Count + Game.ChatMgr.ChatRoomChatCount).ToString();
            ShowMessageAnimation();
        }
	}
    /// <summary>
    /// 获取聊天内容，聊天内容中的参数在这里替换
    /// </summary>
    string GetContent(PBChatMessage msm)
    {
        // display_type 0 is plain text. Any other value needs parameter substitution by Chating.
        if (msm.display_type == 0)
            return msm.content;
        else
            return Chating.getContent(msm);
    }
    /// <summary>
    /// An incremental update from a friend's online state change. It changes the count by one per
    /// matching entry in FriendList and does not re-count.
    /// </summary>
    void Online(long id)
    {
        foreach (S2CFriendInfo FriendInfo in Game.FriendMgr.FriendList)
        {
            if (FriendInfo.role_id == id)
            {
                if (FriendInfo.online == true)
                {
                    online = online + 1;
                }
                else
                {
                    online = online - 1;
                }
                // online minus 1 excludes the local player. When the count is 0 or below, the
                // animation and icon states are left as they were.
                if (online >= 1)
                {
                    OnLineNum.text = (online - 1).ToString();
                    if (online - 1 > 0)
                    {
                        ContactAnimation.SetActive(true);
                        ContactIcon.SetActive(false);
                    }
                    else
                    {
                        ContactAnimation.SetActive(false);
                        ContactIcon.SetActive(true);
                    }
                }
                else
                {
                    OnLineNum.text = "0";
                }
            }
        }
    }

    void ShowOnline()
    {
        // A full recount from FriendList. It resets any drift left by the incremental updates.
        online = 0;

        foreach (S2CFriendInfo FriendInfo in Game.FriendMgr.FriendList)
        {
            if (FriendInfo.online == true)
            {
                online = online + 1;
            }
        }
        if (online >= 1)
        {
            OnLineNum.text = (online - 1).ToString();
            if (online - 1 > 0)
            {
                ContactAnimation.SetActive(true);
                ContactIcon.SetActive(false);
            }
            else
            {
                ContactAnimation.SetActive(false);
                ContactIcon.SetActive(true);
            }
        }
        else
        {
            OnLineNum.text = "0";
        }
    }
    void ShowAccept()
    {
        MessageNum.text = (Game.ChatMgr.ContactChatCount + Game.FriendMgr.BeiyaoqingList.Count + Game.ChatMgr.ChatRoomChatCount).ToString();
        ShowMessageAnimation();
    }
    void ShowMessageNum(int num)
    {
        // num replaces ContactChatCount. The other two terms still come from the managers.
        MessageNum.text = (num + Game.FriendMgr.BeiyaoqingList.Count + Game.ChatMgr.ChatRoomChatCount).ToString();
        ShowMessageAnimation();
    }
    void ShowRoomMessageNum(int num)
    {
        // num replaces ChatRoomChatCount.
        MessageNum.text = (num + Game.FriendMgr.BeiyaoqingList.Count + Game.ChatMgr.ContactChatCount).ToString();
        ShowMessageAnimation();
    }
    void DeleteFriend(long id)
    {
        ShowOnline();
        MessageNum.text = (Game.ChatMgr.ContactChatCount + Game.FriendMgr.BeiyaoqingList.Count + Game.ChatMgr.ChatRoomChatCount).ToString();
        ShowMessageAnimation();
    }

    void ShowMessageAnimation()
    {
        // This reads the number back from the label. It runs before the label is set to "99+", so
        // the label must hold plain digits here.
        int num = int.Parse(MessageNum.text);
        if (num >= 1)
        {
            Messageicon.SetActive(false);
            MessageAnimation.SetActive(true);
            
        }
        else
        {
            Messageicon.SetActive(true);
            MessageAnimation.SetActive(false);
        }
        // The badge is capped for display only. The count underneath is not changed.
        if (num >= 100)
        {
            MessageNum.text = "99+";
        }
    }
    void FriendUpdate(S2CFriendInfo info)
    {
        // Only increments. A friend update with online false leaves the count unchanged.
        if (info.online == true)
        {
            online = online + 1;
        }
        if (online >= 1)
        {
            OnLineNum.text = (online-1).ToString();
            if (online - 1 > 0)
            {
                ContactAnimation.SetActive(true);
                ContactIcon.SetActive(false);
            }
            else
            {
                ContactAnimation.SetActive(false);
                ContactIcon.SetActive(true);
            }
        }
        else
        {
            OnLineNum.text = "0";
        }
    }

    /// <summary>
    /// Flags reset to world. The label shows the alliance channel text when the player belongs to
    /// an alliance.
    /// </summary>
    void InitBtns()     //注意事件处中不要做耗时比较长的处理,否则按钮按下去回弹会出现延迟
    {
        AllianceFlag.gameObject.SetActive(false);
        KingdomFlag.gameObject.SetActive(true);

        if (Game.AlliancesMgr.AllianceState)
        {
            //如果已加入联盟,显示联盟,进页面后默认联盟
            curBtnState = 1;
            BtnLabel.text = ExlDataMgr.GetText(1845);
        }
        else
        {
            //如果未加入联盟,显示世界,进入页面后默认世界
            curBtnState = 0;
            BtnLabel.text = ExlDataMgr.GetText(1844);
        }
    }

    void AllianceJoinOrCreatSucc()  //NOTE 将联盟与世界的按钮状态切换都封装起来,方便逻辑统一修改
    {
        this.InitBtns();
    }

	void AllianceDisMiss()
	{
        this.InitBtns();
        SetPoaition();
	}



    public void ClickAllianceOrWorldBtn()
    {
        // If a teleport view is open, the click only closes it. The channel does not switch.
        if (null != Worldteleport.Instance)
        {
            GameObject.Destroy(Worldteleport.Instance.gameObject);
            return;
        }

        if (curBtnState == 1)   //联盟->世界
        {
            curBtnState = 0;
            KingdomPanel.SetActive(true);
            AlliancePanel.SetActive(false);
            BtnLabel.text = ExlDataMgr.GetText(1844);   //按钮显示万国频道
        }
        else if (curBtnState == 0)  //世界-联盟
        {
            curBtnState = 1;
            KingdomPanel.SetActive(false);
            AlliancePanel.SetActive(true);
            BtnLabel.text = ExlDataMgr.GetText(1845);
        }
    }

    void ClickWorld()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        if (null != Worldteleport.Instance)
        {
            GameObject.Destroy(Worldteleport.Instance.gameObject);
            return;
        }

        GameObject charPanel1 = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Chat/ChatRoom", 0);
        if (charPanel1 == null)
	    {
		    return;
	    }
	    ChatRoom chatroom1 = charPanel1.GetComponent<ChatRoom>();
	    chatroom1.ClickKingdom();
    }

    void ClickAlliance()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        if (null != Worldteleport.Instance)
        {
            GameObject.Destroy(Worldteleport.Instance.gameObject);
            return;
        }
		// JoinAlliance is refreshed only by InitChatUI, so it can lag behind AllianceState. The
		// join prompt is shown only when both are false.
		if(JoinAlliance == true)
		{
	        GameObject charPanel1 = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Chat/ChatRoom", 0);
	        if (charPanel1 == null)
	    	{
			    return;
	    	}
	    	ChatRoom chatroom1 = charPanel1.GetComponent<ChatRoom>();
			if (Game.AlliancesMgr.AllianceState == true)
	        {
	            chatroom1.ClickAlliance();
	        }
		}
		else if(Game.AlliancesMgr.AllianceState == false)
		{
			GameObject NotJoinmanage = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinTipUI", false, true,true);
			// The prompt is added under CenterCityUI each time, so repeated clicks create separate
			// copies.
			GameObject accept = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, NotJoinmanage);
		}
    }

    public void ClickChatroom()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        GameObject charPanel1 = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Chat/ChatRoom", 0);
        if (charPanel1 == null)
        {
            return;
        }
        ChatRoom chatroom1 = charPanel1.GetComponent<ChatRoom>();
        chatroom1.ClickChatRoom();
    }

    public void ChangeChatTable(int index)
    {
        if (index == 0)
        {
            uiCenterOnChild.CenterOn(KingdomPanel.transform);
        }
        else if (index == 1)
        {
            uiCenterOnChild.CenterOn(AlliancePanel.transform);
        }
    }

    /// <summary>
    /// 清空联盟频道的发来信息
    /// </summary>
    void AlliancemessageClear()
    {
        InitChatUI();
    }
    /// <summary>
    /// 点击联系人
    /// </summary>
    public void ClickContact()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        // The local player's list entry gets its current total power before sorting, so that its
        // position reflects that power.
        foreach (var item in Game.FriendMgr.FriendList)
        {
            if (item.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                item.power = (int)Singleton<Game>.Instance.GetTotalPower();
            }
        }
        // Sorts FriendList in place. Later readers see the sorted order.
        Game.FriendMgr.FriendList.Sort(new Comparison<S2CFriendInfo>(ScoutByPower));
        GameObject charPanel = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Chat/ChatManage", 0);
        if (charPanel == null)
        {
            return;
        }
        ChatManage manage = charPanel.GetComponent<ChatManage>();
        manage.InitChatManage(null);
        GameObject titleUI = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true,true);
        CommonUITitleSmall title = NGUITools.AddChild(charPanel, titleUI).GetComponent<CommonUITitleSmall>();
        title.Init(ExlDataMgr.GetText(1834), 0,false);
    }

    public void setchatips(bool temp)
    {
    }

    /// <summary>
    /// Sorts by power, highest first. On equal power, b being the local player returns 1, which
    /// puts the local player after others with the same power.
    /// </summary>
    public static int ScoutByPower(S2CFriendInfo a, S2CFriendInfo b)
    {
        if (a.power < b.power)
            return 1;
        else if (a.power == b.power)
        {
             if(b.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                 return 1;
			else
				return 0;
        }
            
        return -1;
    }

    void GetPanelType()
    {
        // Throws if the centred child has no ChatMsgPanelType.
        uiCenterOnChild.centeredObject.GetComponent<ChatMsgPanelType>().GetPanelType();
    }

    /// <summary>
    /// 1 shows the world flag and 2 shows the alliance flag. Other values change nothing.
    /// </summary>
    public void SetChatFlag(int type)
    {
        if (type == 1)
        {
            KingdomFlag.gameObject.SetActive(true);
            AllianceFlag.gameObject.SetActive(false);
        }
        else if (type == 2)
        {
            KingdomFlag.gameObject.SetActive(false);
            AllianceFlag.gameObject.SetActive(true);
        }
    }
}
