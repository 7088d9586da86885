using net_pb;

/// <summary>
/// A chat line waiting to be sent: ChatUI sends it once it is old enough.
/// </summary>
public class ChatCacheStruct
{
    /// <summary>
    /// Server time (Game.GetServerTimeMs) when it was written.
    /// </summary>
    public long BeginTime;
    public PBChatMessage Message;
}
