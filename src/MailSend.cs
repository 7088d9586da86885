using UnityEngine;

/// <summary>
/// The window for writing a mail: to a player by name (MailPlayerSend) or to the alliance, with
/// a title and the text.
/// </summary>
public class MailSend : MonoBehaviour
{
    public UIInput ToInput;
    public UIInput TitleInput;
    public UIInput ContentInput;

    public MailSendType SendType;

    public void InitMailSend(MailSendType sendType, string toName, string title = "")
    {
        SendType = sendType;
        ToInput.value = toName;
        TitleInput.value = title;
        ContentInput.value = string.Empty;
    }
}
