using UnityEngine;

/// <summary>
/// The dialog that manages a chat room: its name and members.
/// </summary>
public class ChatRoomManage : MonoBehaviour
{
    public GameObject ChatRoom;
    public long Id;
    public string RoomName;

    public void InitChatRoomManage(GameObject chatRoom, long id, string roomName)
    {
        ChatRoom = chatRoom;
        Id = id;
        RoomName = roomName;
    }
}
