/// <summary>
/// How the mail window opens: to a player named.
/// </summary>
public enum MailSendType
{
    MailPlayerSend = 0,
}
