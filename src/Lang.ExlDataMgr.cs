namespace Lang
{
    /// <summary>
    /// The texts of the game under the language namespace: the same Text table as the global
    /// ExlDataMgr.
    /// </summary>
    public class ExlDataMgr
    {
        public static string GetText(int id)
        {
            return global::ExlDataMgr.GetText(id);
        }
    }
}
