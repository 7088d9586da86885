/*
 * Drives one chat panel with three tabs. Kingdom messages are type 1, alliance messages are type
 * 2, and the list of chat rooms is type 5; below them sits an input box whose length is capped by
 * a weighted byte count. ClickKingdom, ClickAlliance and ClickChatRoom call InitChatRoom or
 * InitChatRoom2, which clear the visible list and rebuild it from Game.ChatMgr. While the panel is
 * enabled, Game events subscribed in OnEnable append rows, rebuild the alliance list, or add and
 * remove room rows. Each message row is a Chating component stored in ChatingList under a running
 * count, and GetRecord also sends that count with history requests. Game.ChatMgr.type is kept
 * equal to _type and is set back to 0 on disable.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using net_pb;

public class ChatRoom : MonoBehaviour
{
    public GameObject AllianceChatPanel;
    public GameObject KingdomChatPanel;
    public GameObject ListParent1;
    public GameObject ListParent2;
    public GameObject roomtable;
    public UIScrollView parentparent;
    public UIScrollView ListParentParent1;
    public UIScrollView ListParentParent2;
    public UIInput input;
    public UIButton SendBtn;
    public UILabel SendBtnLabel;
    public UILabel BytesCount;
    public UIRadioButton KingdomButton;
    public UIRadioButton AllianceButton;
    public UIToggle ChatroomButton;
    public ChatTitle chattitle;
    public UILabel AllianceCountlabel;
    public GameObject AllianceCount;
    public UILabel[] LittleTitle;
    /// <summary>
    /// Limit in weighted units as counted by Update: a character whose code is above 255 counts 2
    /// and any other counts 1.
    /// </summary>
    private static readonly int maxBytes = 120;

    GameObject ChatRoomNamePrefab;
    UITable table1;
    UITable table2;
    public UIWidget widget1;
    public UIWidget widget2;
    /// <summary>
    /// Maps a chat room id to its row object under roomtable. InitChatRoom2 and ChatRoomUpdate fill
    /// it and ChatRoomDelete removes from it, so an id is present exactly while its row exists.
    /// </summary>
    private Dictionary<long, GameObject> ChatRoomsList = new Dictionary<long, GameObject>();
    /// <summary>
    /// Message rows keyed 1, 2, 3… in the order they were added. Keys stay contiguous because every
    /// clear of this map also sets count back to 0.
    /// </summary>
    private Dictionary<int, Chating> ChatingList = new Dictionary<int, Chating>();
    /// <summary>
    /// Light marks the selected room-list title and Dark marks unselected titles; see ClickChatRoom
    /// and the other Click methods.
    /// </summary>
    private Color Light = new Color(71f / 255f, 139f / 255f, 177f / 255f, 1.0f);
    private Color Dark = new Color(70f / 255f, 113f / 255f, 125f / 255f, 1.0f);
    private Color Blue = new Color(75f / 255f, 182f / 255f, 241f / 255f, 1.0f);
   
    void Awake()
    {
        // Reset together with ChatingList so the first row added gets key 1.
        count = 0;
        ChatingList.Clear();
        // Both prefabs are loaded once here and reused for every NGUITools.AddChild call below.
        ChatRoomNamePrefab = GameAssetCache.LoadPrefab("Prefabs/Chat/ChatRoomName", false, true, true) as GameObject;
        ChatingPrefab = GameAssetCache.LoadPrefab("Prefabs/Chat/Chating", false, true, true) as GameObject;
        table1 = ListParent1.GetComponent<UITable>();
        table2 = ListParent2.GetComponent<UITable>();
        // True makes the next Repositions scroll to the bottom of the list instead of the top.
        Down = true;
        // Called once up front so the send button starts disabled when the input is empty.
        ChangeInput();
    }


    void Start()
    {
        // Clearing the anchor targets detaches the widgets' top and bottom edges, so after Start
        // they no longer follow an anchor target.
        widget1.topAnchor.target = null;
        widget1.bottomAnchor.target = null;
        widget2.topAnchor.target = null;
        widget2.bottomAnchor.target = null;
    }
    void OnEnable()
    {
        // Handlers are attached only while enabled, and OnDisable removes the same four, so a
        // hidden panel gets no updates.
        Singleton<Game>.Instance.ChatUpdate += ChatUpdate;
        Singleton<Game>.Instance.AllianceChatUpdate += AllianceChatUpdate;
        Singleton<Game>.Instance.ChatRoomUpdate += ChatRoomUpdate;
        Singleton<Game>.Instance.ChatRoomDeleteUpdate += ChatRoomDelete;
        // Room add and delete events are not received while the panel is disabled, so the room tab
        // rebuilds its rows from ChatMgr on re-enable.
        if (_type == 5)
        {
            InitChatRoom2();
        }
        EventDelegate.Add(input.onChange, ChangeInput);

        Game.ChatMgr.type = _type;
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.ChatUpdate -= ChatUpdate;
        Singleton<Game>.Instance.AllianceChatUpdate -= AllianceChatUpdate;
        Singleton<Game>.Instance.ChatRoomUpdate -= ChatRoomUpdate;
        Singleton<Game>.Instance.ChatRoomDeleteUpdate -= ChatRoomDelete;
        // Clears the shared channel type so ChatMgr no longer reflects this panel's channel.
        Game.ChatMgr.type = 0;
    }


    void Update()
    {

        // Weighted length of the input. Example: two ASCII letters plus one character with code
        // 0x4E00 give 1 + 1 + 2 = 4.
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
        // Only the last character is removed per frame, so text pasted far over the limit shrinks
        // by one character each frame; the counter text is not updated on those frames.
        if (length > maxBytes)
        {
            input.value = input.value.Substring(0, input.value.Length - 1);   // 去除文本框最后一个字符
        }
        else
        {
            this.BytesCount.text = length + "/" + maxBytes;
        }

        // The counter is shown only once the weighted length passes 100 of the 120 allowed.
        if (length > 100)
        {
            this.BytesCount.gameObject.SetActive(true);
        }
        else
        {
            this.BytesCount.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Current channel: 1 kingdom, 2 alliance, 5 room list. Every change is copied to
    /// Game.ChatMgr.type.
    /// </summary>
    public int _type;

    /// <summary>
    /// Type 1 clears the kingdom list. Any other type clears the alliance list and zeroes the
    /// alliance badge count. In both cases the row map and count are reset, then S2CChat rebuilds
    /// the rows.
    /// </summary>
    public void InitChatRoom(int type, string ChatName, long _id = -1)
    {

        this._type = type;

        Game.ChatMgr.type = type;
        id = _id;
        if (type == 1)
        {
            NGUITools.ClearChildren(ListParent1.transform, false);
        }
        else
        {
            NGUITools.ClearChildren(ListParent2.transform, false);
            Game.ChatMgr.AllianceChatCount = 0;
            this.AllianceCountlabel.text = Game.ChatMgr.AllianceChatCount.ToString();
            // The count was just set to 0, so this branch always hides the badge.
            if (Game.ChatMgr.AllianceChatCount == 0)
            {
                this.AllianceCount.SetActive(false);
            }
        }

        // Must match the ChatingList.Clear so that new keys start again at 1.
        count = 0;
        ChatingList.Clear();
        S2CChat(_type);
    }

    public void InitChatRoom2()
    {
        this._type = 5;

        Game.ChatMgr.type = _type;
        // Changes only the toggle's starting state, not its current state.
        this.ChatroomButton.startsActive = true;

        if (roomtable != null)
        {
            // Rows and map are rebuilt from scratch, so the Add calls below never meet an id left
            // over from an earlier build.
            NGUITools.ClearChildren(roomtable.transform, false);
            ChatRoomsList.Clear();
            foreach (var info in Game.ChatMgr.ChatRoomList)
            {
                GameObject room = NGUITools.AddChild(roomtable, ChatRoomNamePrefab);
                this.ChatRoomsList.Add(info.id, room);

                ChatRoomName chatroomsc = room.GetComponent<ChatRoomName>();
                chatroomsc._name.text = info.name;
                chatroomsc.InitRoom(this.gameObject, info.id, info.welcomeMessage);

                // A nonzero count from ChatMgr is shown on the badge; a zero hides both the number
                // and its background.
                if (Game.ChatMgr.Count[info.id] != 0)
                {
                    chatroomsc.Count.text = Game.ChatMgr.Count[info.id].ToString();
                }
                else
                {
                    chatroomsc.Count.gameObject.SetActive(false);
                    chatroomsc.CountBG.SetActive(false);
                }
            }
            // RepositionLate defers the table layout until the new rows exist.
            roomtable.GetComponent<UITable>().RepositionLate();
        }
    }
    void ChatUpdate(PBChatMessage info)
    {
        // Refreshes the displayed time on every existing row; walking keys 1 through Count works
        // because keys are contiguous.
        for (int i = 1; i <= ChatingList.Count; i++)
        {
            if (ChatingList.ContainsKey(i))
            {
                ChatingList[i].InitTime();
            }
        }

        // The server echoes the player's own message back, and that echo is what clears the input
        // box.
        if (info.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            input.value = string.Empty;
        }
        // A message is appended only when its type matches the open channel and that channel is 1
        // or 2. Other messages still trigger the time refresh and the repositioning.
        if (info.type == _type && _type == 1)
        {
            GameObject go = NGUITools.AddChild(ListParent1, ChatingPrefab);
            count += 1;
            Chating chat = go.GetComponent<Chating>();
            ChatingList.Add(count, chat);
            chat.InitChating(info);
            chat.dragscrollview.scrollView = ListParentParent1;
            // ResetPosition is called only on rows for the local player's own messages.
            if (info.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                chat.ResetPosition();
            }
        }
        else if (info.type == _type && _type == 2)
        {
            GameObject go = NGUITools.AddChild(ListParent2, ChatingPrefab);
            count += 1;
            Chating chat = go.GetComponent<Chating>();
            ChatingList.Add(count, chat);
            chat.InitChating(info);
            chat.dragscrollview.scrollView = ListParentParent2;
            if (info.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                chat.ResetPosition();
            }
        }
        // UITable handles repositionNow later in the frame, so the immediate scroll runs before
        // the new rows are laid out; the Invoke by method name repeats the scroll 0.1 s later.
        Down = true;
        Repositions();
        Invoke("Repositions", 0.1f);
    }
    /// <summary>
    /// A record of alliance history replaces the whole alliance list rather than appending to it,
    /// and only while that channel is open.
    /// </summary>
    void AllianceChatUpdate(PBChatRecord info)
    {
        if (_type == 2)
        {
            count = 0;
            ChatingList.Clear();
            NGUITools.ClearChildren(ListParent2.transform, false);
            AllianceS2CChat();
        }
    }
    GameObject ChatingPrefab;

    bool Down;
    /// <summary>
    /// Adds one row per stored message, oldest list entry first, then scrolls to the bottom.
    /// </summary>
    void S2CChat(int type)
    {
        if (type == 1)
        {
            foreach (var info in Game.ChatMgr.KingdomChatList)
            {
                GameObject go = NGUITools.AddChild(ListParent1, ChatingPrefab);
                count += 1;
                Chating chat = go.GetComponent<Chating>();
                ChatingList.Add(count, chat);
                chat.InitChating(info);
                chat.dragscrollview.scrollView = ListParentParent1;
                if (info.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                {
                    chat.ResetPosition();
                }
            }
        }
        else if (type == 2)
        {
            foreach (var info in Game.ChatMgr.AllianceChatList)
            {
                GameObject go = NGUITools.AddChild(ListParent2, ChatingPrefab);
                count += 1;
                Chating chat = go.GetComponent<Chating>();
                ChatingList.Add(count, chat);
                chat.InitChating(info);
                chat.dragscrollview.scrollView = ListParentParent2;
                if (info.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                {
                    chat.ResetPosition();
                }
            }
        }
        Down = true;
        Repositions();
        Invoke("Repositions", 0.1f);
    }
    /// <summary>
    /// Same row building as the type 2 branch of S2CChat, but with Down false, so the list returns
    /// to its top after history loads.
    /// </summary>
    void AllianceS2CChat()
    {
        foreach (var info in Game.ChatMgr.AllianceChatList)
        {
            GameObject go = NGUITools.AddChild(ListParent2, ChatingPrefab);
            count += 1;
            Chating chat = go.GetComponent<Chating>();
            ChatingList.Add(count, chat);
            chat.InitChating(info);
            chat.dragscrollview.scrollView = ListParentParent2;
            if (info.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                chat.ResetPosition();
            }
        }
        Down = false;
        Repositions();
    }


    /// <summary>
    /// The selected tab's title turns white and the others turn grey.
    /// </summary>
    public void ClickKingdom()
    {
        AllianceChatPanel.SetActive(false);
        KingdomChatPanel.SetActive(true);
        LittleTitle[0].color = new Color(1f, 1f, 1f);
        LittleTitle[1].color = new Color(94f / 255f, 131f / 255f, 141f / 255f);
        LittleTitle[2].color = Dark;
        InitChatRoom(1, "Kingdom", -1);
        if (ChatUI.Instance != null)
        {
            ChatUI.Instance.ChangeChatTable(0);
        }
    }
    public void ClickAlliance()
    {

        // Without an alliance, the radio buttons are forced back to kingdom and a join tip is
        // opened; the panels and list stay unchanged.
        if (!Game.AlliancesMgr.AllianceState)
        {
            KingdomButton.Set(true);
            AllianceButton.Set(false);
            if (!Game.AlliancesMgr.AllianceState)
            {
                var go = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinTipUI", false, true, true) as GameObject;
                GameObject ui = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, go);
            }
            return;
        }
        KingdomButton.Set(false);
        AllianceButton.Set(true);
        AllianceChatPanel.SetActive(true);
        KingdomChatPanel.SetActive(false);
        LittleTitle[0].color = new Color(94f / 255f, 131f / 255f, 141f / 255f);
        LittleTitle[1].color = new Color(1f, 1f, 1f);
        LittleTitle[2].color = Dark;
        InitChatRoom(2, "Alliance");
        // Sends a read notice for channel 2 after the alliance list is rebuilt.
        GameSendMsg.C2SReadChating(2, 0);
        if (ChatUI.Instance != null)
        {
            ChatUI.Instance.ChangeChatTable(1);
        }
    }
    public void ClickChatRoom()
    {

        LittleTitle[0].color = Dark;
        LittleTitle[1].color = Dark;
        LittleTitle[2].color = Light;
        InitChatRoom2();
    }

    /// <summary>
    /// Appends a single row for a newly reported room. The unread badge follows the same zero rule
    /// as InitChatRoom2, and nothing happens if roomtable is null.
    /// </summary>
    void ChatRoomUpdate(S2CChatRoomInfo info)
    {
        if (roomtable != null)
        {
            GameObject room = NGUITools.AddChild(roomtable, ChatRoomNamePrefab);
            // Dictionary.Add throws ArgumentException if this id is already in the map.
            this.ChatRoomsList.Add(info.id, room);

            ChatRoomName chatroomsc = room.GetComponent<ChatRoomName>();
            chatroomsc._name.text = info.name;
            chatroomsc.InitRoom(this.gameObject, info.id, info.welcomeMessage);
            if (Game.ChatMgr.Count[info.id] != 0)
            {
                chatroomsc.Count.text = Game.ChatMgr.Count[info.id].ToString();
            }
            else
            {
                chatroomsc.Count.gameObject.SetActive(false);
                chatroomsc.CountBG.gameObject.SetActive(false);
            }
            roomtable.GetComponent<UITable>().RepositionLate();
        }
    }

    /// <summary>
    /// The row is destroyed and its id is removed from ChatRoomsList.
    /// </summary>
    void ChatRoomDelete(PBLong info)
    {
        if (this.ChatRoomsList.ContainsKey(info.value))
        {
            GameObject.Destroy(this.ChatRoomsList[info.value]);
            this.ChatRoomsList.Remove(info.value);
            roomtable.GetComponent<UITable>().RepositionLate();
        }
    }

    /// <summary>
    /// Flags both tables for layout. When Down is set, a list taller than its view scrolls to the
    /// bottom (vertical drag amount 1), and a shorter one is reset to its start.
    /// </summary>
    void Repositions()
    {
        table1.repositionNow = true;
        table2.repositionNow = true;
        if (Down)
        {
            if (ListParentParent1.shouldMoveVertically)
            {
                ListParentParent1.SetDragAmount(0, 1, false);
            }
            else
            {
                ListParentParent1.ResetPosition();
            }
            if (ListParentParent2.shouldMoveVertically)
            {
                ListParentParent2.SetDragAmount(0, 1, false);
            }
            else
            {
                ListParentParent2.ResetPosition();
            }
        }
        else
        {
            ListParentParent1.ResetPosition();
            ListParentParent2.ResetPosition();
        }
    }


    /// <summary>
    /// Passes this panel's object to the new dialog; a null result from OpenCommonUIPanel ends the
    /// call.
    /// </summary>
    void ClickCreatARoom()
    {
        GameObject ui = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Chat/ChatCreatRoom", 0);
        if (ui == null)
        {
            return;
        }
        ChatCreatRoom creatroom = ui.GetComponent<ChatCreatRoom>();
        creatroom.Init(this.gameObject);
    }

    void ClickJoinARoom()
    {
        GameObject ui = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Chat/ChatJoinRoom", 0);
        if (ui == null)
        {
            return;
        }
        ChatJoinRoom creatroom = ui.GetComponent<ChatJoinRoom>();
        creatroom.Init(this.gameObject);
    }

    /// <summary>
    /// No history request is sent once 50 rows are loaded. Only the alliance channel asks for
    /// history, and it sends the current row count.
    /// </summary>
    void GetRecord()
    {
        if (count >= 50)
        {
            return;
        }
        GameDebug.Log("获取历史记录", "MyDebug=");
        if (_type == 2)
        {
            GameSendMsg.C2SChatAllianceRecord(count);
        }
    }


    private int count = 0;
    private long id;
    private int length;



    /// <summary>
    /// Newlines are stripped so the input stays on one line; the send button is enabled only when
    /// text remains.
    /// </summary>
    void ChangeInput()
    {
        string v = input.value;
        v = v.Replace("\n", string.Empty);
        input.value = v;

        if (input.value == string.Empty)
        {
            SendBtn.isEnabled = false;
            SendBtnLabel.color = Color.gray;
        }
        else
        {
            SendBtn.isEnabled = true;
            SendBtnLabel.color = Color.white;
        }
    }

    public void ClickSend()
    {
        if (input.value == string.Empty)
        {
            return;
        }

        // Players whose change_name_count is 0 or less get the name-change tip window, and nothing
        // is sent.
        if (Singleton<Game>.Instance.ClientRoleInfo.change_name_count > 0)
        {
            GameDebug.Log(_type + "  " + id, "MyDebug=");
            // -1 in both the room slot and the role slot, because kingdom and alliance messages
            // target neither; ChatRoomChat fills one of those slots with its id.
            GameSendMsg.C2SChatSend(_type, input.value, -1, -1);
        }
        else
        {
            GameObject ui = WorldUIMain.Instance.OpenUIWindow("Prefabs/Chat/ChatChangeNameTips", 0);
        }
    }
}
