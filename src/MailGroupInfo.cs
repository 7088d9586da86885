using net_pb;

/// <summary>
/// A mail group in the inbox: the page of its mails that the server sent, the mail shown for the
/// group, how many mails it has and how many of them are unread, and whether it was opened (1)
/// or not (0).
/// </summary>
public class MailGroupInfo
{
    public S2CGroupMail GroupMail = new S2CGroupMail();
    public S2CMaillInfo CurShowInfo;
    public int InGroupCount;
    public int InGrouNoReadCount;
    public int IsOpened;
}
