using net_pb;

/// <summary>
/// The report of a scouting that failed, or of being scouted.
/// </summary>
public class MailInfoSpyOnFailure : MailInfoPanel
{
    public void Init(S2CMaillInfo mail)
    {
        ShowMail(mail);
    }
}
