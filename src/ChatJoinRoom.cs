using UnityEngine;

/// <summary>
/// The window for joining a chat room by its name. It reports back to the chat
/// screen that opened it.
/// </summary>
public class ChatJoinRoom : MonoBehaviour
{
    public UIInput NameInput;

    /// <summary>
    /// The chat screen that opened the window.
    /// </summary>
    public GameObject ChatRoom;

    public void Init(GameObject chatRoom)
    {
        ChatRoom = chatRoom;
        NameInput.value = string.Empty;
    }
}
