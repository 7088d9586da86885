using UnityEngine;

/// <summary>
/// The dialog that removes a contact or leaves a chat room.
/// </summary>
public class ChatDeleteContact : MonoBehaviour
{
    public GameObject ChatRoom;
    public long Id;

    public void InitDelete(GameObject chatRoom, long id)
    {
        ChatRoom = chatRoom;
        Id = id;
    }
}
