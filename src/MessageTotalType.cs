namespace Proto
{
    /// <summary>
    /// Message ids of MessageTotalMgr.PushMessage that the client raises itself.
    /// </summary>
    public class MessageTotalType
    {
        /// <summary>
        /// "You have unread mail."
        /// </summary>
        public const int Message_type_unread = 1460;
    }
}
