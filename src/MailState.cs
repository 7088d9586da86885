/// <summary>
/// Send state of a mail's attachment.
/// </summary>
public enum MailState
{
    Maill_State_NoSend = 1,
}
