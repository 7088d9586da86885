/// <summary>
/// Send state of a mail's attachment: 0 (S2CMaillInfo.state) while the reward has not been sent
/// to the player, so the mail cannot be deleted yet (MailPlayerInboxMinMiracle refuses state 0
/// with the same notice).
/// </summary>
public enum MailState
{
    Maill_State_NoSend = 0,
}
