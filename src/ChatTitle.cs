using UnityEngine;

/// <summary>
/// The title bar of the chat screen: the name of the channel shown.
/// </summary>
public class ChatTitle : MonoBehaviour
{
    public UILabel TitleLab;
}
