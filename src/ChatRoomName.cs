using UnityEngine;

/// <summary>
/// One custom chat room in the room list: its name, the count of lines not read yet, and the
/// room's welcome line. A click opens the room's chat (ChatRoomChat, type 3).
/// </summary>
public class ChatRoomName : MonoBehaviour
{
    public UILabel _name;
    public UILabel Count;
    public GameObject CountBG;
    public UILabel WelcomeLab;

    public GameObject ChatRoom;
    public long RoomId;

    public void InitRoom(GameObject chatRoom, long roomId, string welcomeMessage)
    {
        ChatRoom = chatRoom;
        RoomId = roomId;
        WelcomeLab.text = welcomeMessage;
    }

    public void ClickRoom()
    {
        GameObject ui = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Chat/ChatRoomChat", 0);
        if (ui == null)
        {
            return;
        }
        // The room's lines are read now: its count leaves the unread total.
        Game.ChatMgr.ChatRoomChatCount -= Game.ChatMgr.Count[RoomId];
        Game.ChatMgr.Count[RoomId] = 0;
        ui.GetComponent<ChatRoomChat>().InitChatRoom(ChatRoom, 3, _name.text, RoomId, WelcomeLab.text, 0, _name.text);
    }
}
