using UnityEngine;

/// <summary>
/// Marks a page of the chat screen with the channel it shows (Game.ChatMgr.type: 1 kingdom,
/// 2 alliance, ...).
/// </summary>
public class ChatMsgPanelType : MonoBehaviour
{
    public int PanelType;

    /// <summary>
    /// Makes the page's channel the current one and gives it.
    /// </summary>
    public int GetPanelType()
    {
        Game.ChatMgr.type = PanelType;
        return PanelType;
    }
}
