using UnityEngine;

/// <summary>
/// The title bar of the chat screen: the name of the channel shown, and the back button that
/// leaves this chat for the chat screen it was opened from.
/// </summary>
public class ChatTitle : MonoBehaviour
{
    public UILabel TitleLab;

    /// <summary>
    /// The chat screen that opened this chat (the rooms list, or the contacts); back shows it again.
    /// </summary>
    public GameObject ChatRoom;

    public void InitTitle(GameObject chatRoom)
    {
        ChatRoom = chatRoom;
    }

    /// <summary>
    /// The view's BackBtn. The chat is the top of WorldUIMain's panel stack (the title can only be
    /// clicked while its panel shows), and ChatRoom, which opened it with OpenCommonUIPanel, lies just
    /// under it, hidden; closing the last panel destroys the chat and shows ChatRoom again.
    /// </summary>
    public void ClickBack()
    {
        WorldUIMain.Instance.CloseLastUIPanel();
    }
}
