using net_pb;

/// <summary>
/// The report of a fight over resources (gathering attacked, a resource tile taken).
/// </summary>
public class MailInfoResource : MailInfoPanel
{
    public void InitMailInfoResource(S2CMaillInfo mail)
    {
        ShowMail(mail);
    }
}
