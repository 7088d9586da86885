/*
 * Shows a single conversation, either a chat room (type 3) or a friend chat (type 4), selected by
 * id. InitChatRoom sets the target, title and status icon, clears the list, and builds rows from
 * Game.ChatMgr.ChatRoomList or Game.FriendMgr.FriendChatList. Events subscribed in OnEnable then
 * append matching messages, rebuild the list when history records arrive, add join notices and
 * update the friend's online sprite. ChatingList and count track message rows in order, and
 * GetRecord sends count with history requests. ClickSend puts id into the room slot or the role
 * slot depending on _type.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using net_pb;

public class ChatRoomChat : MonoBehaviour {
    
    public GameObject chattitle;

    public GameObject ListParent;
    public UIScrollView ListParentParent;

    public UILabel Title;
    public UIInput input;
    public UILabel BytesCount;
    public UIImageButton SendButton;
    /// <summary>
    /// Weighted limit using the same 2-or-1 rule as Update; the counter appears only past 150.
    /// </summary>
    private static readonly int maxBytes = 500;

    UITable table;
    GameObject ChatingPrefab;
    /// <summary>
    /// Object passed into InitChatRoom and handed on to ChatTitle and to the delete and manage
    /// dialogs.
    /// </summary>
    GameObject chatroom;

    bool Down;
    private int count = 0;
    /// <summary>
    /// Text shown by Welcome as the greeting row on first entry to a room.
    /// </summary>
    private string WelcomeMessage;
    /// <summary>
    /// 3 for a room, 4 for a friend. id holds the room id or the friend's role id to match.
    /// </summary>
    public int _type;
    public long id;
    private int length;
    private string chatroomname;
    private Dictionary<int, Chating> ChatingList = new Dictionary<int, Chating>();

	public UISprite zaixian;
    public GameObject RoomIcon;

    public ChatRoomChat()
    {

    }
    void Awake()
    {
        count = 0;
        ChatingList.Clear();
        ChatingPrefab = GameAssetCache.LoadPrefab("Prefabs/Chat/Chating", false, true, true) as GameObject;
        table = ListParent.GetComponent<UITable>();
        // True makes the next Repositions scroll to the bottom.
        Down = true;
    }

    void Start()
    {
	}
    void OnEnable()
    {
        Singleton<Game>.Instance.ChatUpdate += ChatUpdate;
        Singleton<Game>.Instance.ChatRoomMessageUpdate += RoomMessageUpdate;
        Singleton<Game>.Instance.FriendMessageUpdate += FriendMessageUpdate;
        Singleton<Game>.Instance.ChatRoomJoinNotice += JoinNotice;
		// Five handlers are attached here, and OnDisable detaches the same five.
		Singleton<Game>.Instance.OnlineUpdate += Online;

        EventDelegate.Add(input.onChange, ChangeInput);
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.ChatRoomMessageUpdate -= RoomMessageUpdate;
        Singleton<Game>.Instance.ChatRoomJoinNotice -= JoinNotice;
        Singleton<Game>.Instance.FriendMessageUpdate -= FriendMessageUpdate;
        Singleton<Game>.Instance.ChatUpdate -= ChatUpdate;
		Singleton<Game>.Instance.OnlineUpdate -= Online;
    }
    void Update()
    {
        length = 0;
        foreach (char c in input.value.ToCharArray())
        {
            if (Convert.ToInt32(c) > 255)
            {
                length += 2;
            }
            else
            {
                length += 1;
            }
        }

        // One character is removed per frame while over the limit, and the counter reads "0/500"
        // on those frames.
        if (length > maxBytes)
        {
            input.value = input.value.Substring(0, input.value.Length - 1);   // 去除文本框最后一个字符
            BytesCount.text = "0/" + maxBytes;
        }
        else
        {
            BytesCount.text = length + "/" + maxBytes;
        }
		if (length > 150)
		{
			this.BytesCount.gameObject.SetActive(true);
		}
        else
        {
            this.BytesCount.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Type 4 swaps the room icon for an online-status sprite, chosen by whether online is nonzero.
    /// The method then resets the rows and rebuilds them through S2CChat.
    /// </summary>
    public void InitChatRoom(GameObject obk, int type, string ChatName, long _id, string Welcomes = "", int online = 0, string namelable = "")
    {
        chatroom = obk;
        WelcomeMessage = Welcomes;
        chatroomname = namelable;
        if (chattitle != null)
        {
            chattitle.GetComponent<ChatTitle>().InitTitle(chatroom);
        }
        this._type = type;
        if (type == 4)
        {
            zaixian.gameObject.SetActive(true);
            RoomIcon.SetActive(false);
            if (online == 0)
            {
                zaixian.spriteName = "LT-haoyouweizaixian";
            }
            else
            {
                zaixian.spriteName = "LT-haoyouzaixian";
            }
        }
        else
        {
            zaixian.gameObject.SetActive(false);
            RoomIcon.SetActive(true);
        }
        Game.ChatMgr.type = type;
        id = _id;
        Title.text = ChatName;
        NGUITools.ClearChildren(ListParent.transform, false);
        count = 0;
        ChatingList.Clear();
        S2CChat(_type);
    }
	/// <summary>
	/// Changes the sprite only when the event's role is the friend shown here; the status is read
	/// from the matching FriendList entry.
	/// </summary>
	void Online(long OnlineId)
    {
		foreach (var info in Game.FriendMgr.FriendList)
		{
			if (id == OnlineId && info.role_id == OnlineId)
			{
				if (info.online == true)
				{
					this.zaixian.spriteName = "LT-haoyouzaixian";
				}
				else
				{
					this.zaixian.spriteName = "LT-haoyouweizaixian";
				}          
			}
		}
    }
    void ChatUpdate(PBChatMessage info)
    {
        // Refreshes the time on every row; keys 1 through Count are contiguous because count is
        // reset whenever the map is cleared.
        for (int i = 1; i <= ChatingList.Count; i++)
        {
            if (ChatingList.ContainsKey(i))
            {
                ChatingList[i].InitTime();
            }
        }

        // Clears the input only for the player's own message.
        if (info.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            input.value = string.Empty;
        }
        if (info.type == _type)
        {
            // The message must match id by room, sender or recipient. Example: in a friend window
            // with id 42, a message sent by role 42 or to role 42 is added.
            if(info.chatRoomId == id || info.role_id == id || id == info.chatToRole)
            {
                GameObject go = NGUITools.AddChild(ListParent, ChatingPrefab);
                count += 1;
                Chating chat = go.GetComponent<Chating>();
                ChatingList.Add(count, chat);
                chat.InitChating(info);
                chat.dragscrollview.scrollView = ListParentParent;
                if (info.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                {
                    chat.ResetPosition();
                }
                Down = true;
                Repositions();
                Invoke("Repositions", 0.1f);
            }
        }
    }
    /// <summary>
    /// History for a room arrives as a record, so the list is rebuilt from ChatMgr.ChatList and
    /// left at the top (Down false).
    /// </summary>
    void RoomMessageUpdate(S2CChatRoomRecord info)
    {
        if (_type == 3)
        {
            count = 0;
            ChatingList.Clear();
            NGUITools.ClearChildren(ListParent.transform, false);
            RoomMessage();
        }
    }
    void FriendMessageUpdate(S2CFriendRecord info)
    {
        if (_type == 4)
        {
            count = 0;
            ChatingList.Clear();
            NGUITools.ClearChildren(ListParent.transform, false);
            FriendMessage();
        }
    }
    /// <summary>
    /// Join notices are added only for this room. The notice row is not stored in ChatingList and
    /// does not raise count, so InitTime skips it and history counts ignore it. Clearing FristIn
    /// stops Welcome from adding a greeting later.
    /// </summary>
    void JoinNotice(PBChatMember info)
    {
        if (_type == 3 && info.chatRoomId == id)
        {
            GameObject go = NGUITools.AddChild(ListParent, ChatingPrefab);
            Chating chat = go.GetComponent<Chating>();
			if (info.aliance_tag == string.Empty)
			{
				// When an alliance tag is present it is placed in brackets before the role name.
				string joinmsg = info.role_name + " " + ExlDataMgr.GetText(1872);
				chat.InitChating2(ExlDataMgr.GetText(194), info.join_time, joinmsg);
			}
			else
			{
				string joinmsg = "[" + info.aliance_tag + "]" + info.role_name + " " + ExlDataMgr.GetText(1872);
				chat.InitChating2(ExlDataMgr.GetText(194), info.join_time, joinmsg);
			}
            chat.dragscrollview.scrollView = ListParentParent;
            Game.ChatMgr.FristIn[id] = 0;
        }
        Down = true;
        Repositions();
        Invoke("Repositions", 0.1f);
    }

    void S2CChat(int type)
    {
        // Finds this room in ChatRoomList, adds its stored messages, then lets Welcome decide on
        // the greeting row.
        if (type == 3)
        {
            foreach (var info in Game.ChatMgr.ChatRoomList)
            {
                if (info.id == id)
                {
                    foreach (var info2 in info.message)
                    {
                        GameObject go = NGUITools.AddChild(ListParent, ChatingPrefab);
                        count += 1;
                        Chating chat = go.GetComponent<Chating>();
                        ChatingList.Add(count, chat);
                        chat.InitChating(info2);
                        chat.dragscrollview.scrollView = ListParentParent;
                        if (info2.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                        {
                            chat.ResetPosition();
                        }
                    }
                }
            }
            Welcome();
        }
        else if (type == 4)
        {
            // A friend with no stored chat yet just leaves the list empty.
            if (Game.FriendMgr.FriendChatList.ContainsKey(id))
            {
                foreach (var info3 in Game.FriendMgr.FriendChatList[id])
                {
                    GameObject go = NGUITools.AddChild(ListParent, ChatingPrefab);
                    count += 1;
                    Chating chat = go.GetComponent<Chating>();
                    ChatingList.Add(count, chat);
                    chat.InitChating(info3);
                    chat.dragscrollview.scrollView = ListParentParent;
                    if (info3.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                    {
                        chat.ResetPosition();
                    }
                }
            }
        }
        Down = true;
        Repositions();
        Invoke("Repositions", 0.1f);
    }

    void Welcome()
    {
        // A value of 1 marks first entry: the greeting row is added once and the flag is then
        // cleared. Like the join notice, this row stays out of ChatingList.
        if (Game.ChatMgr.FristIn[id] == 1)
        {
            GameObject go = NGUITools.AddChild(ListParent, ChatingPrefab);
            Chating chat = go.GetComponent<Chating>();
            chat.Person.text = ExlDataMgr.GetText(194);
            chat.Message.text = WelcomeMessage;
            // The greeting row sets its own fixed label position and time text because it bypasses
            // InitChating.
            chat.Person.transform.localPosition = new Vector3(-2E+02f, 3.7E+01f, 0f);
            chat.times.text = string.Format(ExlDataMgr.GetText(1812),0);
            chat.dragscrollview.scrollView = ListParentParent;
            Game.ChatMgr.FristIn[id] = 0;
        }
        Down = true;
        Repositions();
        Invoke("Repositions", 0.1f);
    }

    void RoomMessage()
    {
        if (Game.ChatMgr.ChatList.ContainsKey(id))
        {
            foreach (var info in Game.ChatMgr.ChatList[id])
            {
                GameObject go = NGUITools.AddChild(ListParent, ChatingPrefab);
                count += 1;
                Chating chat = go.GetComponent<Chating>();
                ChatingList.Add(count, chat);
                chat.InitChating(info);
                chat.dragscrollview.scrollView = ListParentParent;
                if (info.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                {
                    chat.ResetPosition();
                }
            }
        }
        Down = false;
        Repositions();
        Invoke("Repositions", 0.1f);
    }

    void FriendMessage()
    {
        // Reads ChatMgr.ChatList by id, just as RoomMessage does.
        if (Game.ChatMgr.ChatList.ContainsKey(id))
        {
            foreach (var info in Game.ChatMgr.ChatList[id])
            {
                GameObject go = NGUITools.AddChild(ListParent, ChatingPrefab);
                count += 1;
                Chating chat = go.GetComponent<Chating>();
                ChatingList.Add(count, chat);
                chat.InitChating(info);
                chat.dragscrollview.scrollView = ListParentParent;
                if (info.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                {
                    chat.ResetPosition();
                }
            }
        }
        Down = false;
        Repositions();
        Invoke("Repositions", 0.1f);
    }
    void Repositions()
    {
        // Moves the table to y = -200 and lays it out at once, then scrolls to the bottom or
        // resets to the top depending on Down.
        table.gameObject.transform.localPosition = new Vector3(0,-200,0);
        table.Reposition();
        if (Down)
        {
                ListParentParent.SetDragAmount(0, 1, false);
        }
        else
        {
            ListParentParent.ResetPosition();
        }
    }

    /// <summary>
    /// A friend chat opens the delete-contact dialog; a room opens the manage dialog and requests
    /// the room's member list.
    /// </summary>
    public void ClickChatRoomManage()
    {
        if(_type == 4)
        {
            GameObject ui = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Chat/ChatDeleteContact",0);
            if (ui == null)
            {
                return;
            }
            ChatDeleteContact chatdeleteccontact = ui.GetComponent<ChatDeleteContact>();
            chatdeleteccontact.InitDelete(chatroom,id);
        }
        else if (_type == 3)
        {
            GameObject ui = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Chat/ChatRoomManage", 0);
            if (ui == null)
            {
                return;
            }
            ChatRoomManage chatRoomManage = ui.GetComponent<ChatRoomManage>();
            chatRoomManage.InitChatRoomManage(chatroom, id, chatroomname);
            GameSendMsg.C2SChatRoomMember(id);
        }
    }
    /// <summary>
    /// Unlike ChatRoom there is no 50-row cap. A request is sent only if the room or friend is
    /// still listed, and both types send id with the current row count.
    /// </summary>
    void GetRecord()
    {
        GameDebug.Log("获取历史记录", "MyDebug=");
		if (_type == 3)
        {
            foreach (var info in Game.ChatMgr.ChatRoomList)
            {
                if (info.id == id)
                {
                    GameSendMsg.C2SChatRoomRecord(id, count);
                    return;
                }
            }
        }
        else if (_type == 4)
        {
            foreach (var info in Game.FriendMgr.FriendList)
            {
                if(info.role_id == id)
                {
                    GameSendMsg.C2SChatRoomRecord(id, count);
                    return;
                }
            }
        }
    }


    #region 数据传递
    /// <summary>
    /// Strips newlines only; the send button here is not enabled or disabled by input.
    /// </summary>
    void ChangeInput()
    {
        string v= input.value;
        v = v.Replace("\n", string.Empty);
        input.value = v;
    }
    void ClickSend()
    {
        GameDebug.Log("_type:" + _type + "   id:" + id, "MyDebug=");
        if (input.value == string.Empty)
        {
            return;
        }

        // Same name-change check as ChatRoom. Type 3 puts id in the room slot and type 4 in the
        // role slot; any other type sends nothing.
        if (Singleton<Game>.Instance.ClientRoleInfo.change_name_count > 0)
        {
            if (_type == 3)
            {
                GameSendMsg.C2SChatSend(_type, input.value,id,-1);
            }
            else if (_type == 4)
            {
                GameSendMsg.C2SChatSend(_type, input.value, -1, id);
            }
        }
        else
        {
            GameObject ui = WorldUIMain.Instance.OpenUIWindow("Prefabs/Chat/ChatChangeNameTips", 0);
        }
    }

    #endregion
}
