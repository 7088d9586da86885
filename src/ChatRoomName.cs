using UnityEngine;

/// <summary>
/// One custom chat room in the room list: its name, the count of lines not read yet, and the
/// room's welcome line.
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
}
