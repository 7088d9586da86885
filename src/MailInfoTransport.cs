using net_pb;

/// <summary>
/// The report of resources sent to or received from an ally.
/// </summary>
public class MailInfoTransport : MailInfoPanel
{
    public void InitMailInfoResource(S2CMaillInfo mail)
    {
        ShowMail(mail);
    }
}
