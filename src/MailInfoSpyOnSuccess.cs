using net_pb;

/// <summary>
/// The report of a scouting that succeeded, also when opened from a shared mail.
/// </summary>
public class MailInfoSpyOnSuccess : MailInfoPanel
{
    /// <summary>
    /// True when the report was opened from a mail that another player shared.
    /// </summary>
    public bool IsShare;

    public void Init(S2CMaillInfo mail, bool isShare)
    {
        IsShare = isShare;
        ShowMail(mail);
    }
}
