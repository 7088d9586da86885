using UnityEngine;

/// <summary>
/// The title bar of the chat screen: the name of the channel shown.
/// </summary>
public class ChatTitle : MonoBehaviour
{
    public UILabel TitleLab;

    /// <summary>
    /// The chat object whose channel the title belongs to.
    /// </summary>
    public GameObject ChatRoom;

    public void InitTitle(GameObject chatRoom)
    {
        ChatRoom = chatRoom;
    }
}
