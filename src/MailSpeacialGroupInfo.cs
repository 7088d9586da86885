using System.Collections.Generic;
using net_pb;

/// <summary>
/// A mail group whose every mail is kept (groups 11 and 12), not only the page shown, and whether
/// it was opened (1) or not (0).
/// </summary>
public class MailSpeacialGroupInfo
{
    public List<S2CMaillInfo> SpeacialGroupMail = new List<S2CMaillInfo>();
    public int IsOpened;
}
