using UnityEngine;

/// <summary>
/// The window for making a new chat room: the player names it. It reports back to the chat
/// screen that opened it.
/// </summary>
public class ChatCreatRoom : MonoBehaviour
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
