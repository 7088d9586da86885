using net_pb;

/// <summary>
/// The report of a march that took an empty tile, or found it gone.
/// </summary>
public class MailInfoOccupyEmpty : MailInfoPanel
{
    public void Init(S2CMaillInfo mail)
    {
        ShowMail(mail);
    }
}
