using net_pb;
using UnityEngine;

/// <summary>
/// What the mail report windows share: the mail they show, with its title, text, sender and
/// time.
/// </summary>
public class MailInfoPanel : MonoBehaviour
{
    public UILabel TitleLab;
    public UILabel ContentLab;
    public UILabel FromLab;
    public UILabel TimeLab;

    public S2CMaillInfo Mail;

    protected void ShowMail(S2CMaillInfo mail)
    {
        Mail = mail;
        TitleLab.text = mail.title;
        ContentLab.text = mail.content;
        FromLab.text = mail.from;
        TimeLab.text = Game.FormatTime(mail.time * 1000, "yyyy-MM-dd HH:mm");
    }
}
