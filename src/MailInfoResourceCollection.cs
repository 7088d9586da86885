using net_pb;

/// <summary>
/// The report of a gathering march come home with what it gathered.
/// </summary>
public class MailInfoResourceCollection : MailInfoPanel
{
    public void Init(S2CMaillInfo mail)
    {
        ShowMail(mail);
    }
}
