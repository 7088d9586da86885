/// <summary>
/// Names a mail group: its group id and its argument (the other player, alliance or place the
/// group is about). MailMgr keeps one key object a group and finds it by these two values.
/// </summary>
public class MailGroupKey
{
    public int GroupId;
    public long ArgId;
}
