/// <summary>
/// Column numbers of the chat system line table (Resources/Data/Chatroom.txt) and its lookup: one
/// row a kind of system line in the chat, Text the translation key of its format ({0}, {1}, ...
/// for its parts).
/// </summary>
public class ExlField_Chatroom
{
    private static int Text;

    static ExlField_Chatroom()
    {
        ExlData data = ExlDataMgr.GetDataByName("Chatroom");
        if (data != null)
        {
            data.GetFieldByName("Text", out Text);
        }
    }

    /// <summary>
    /// The translated format of a chat system line; an unknown id gives the id in brackets.
    /// </summary>
    public static string GetText(int id)
    {
        ExlData data = ExlDataMgr.GetDataByName("Chatroom");
        ExlRow row = data == null ? null : data.GetRowById(id);
        return row == null ? "[" + id + "]" : ExlDataMgr.GetTranslation(row.GetRowField(Text).ToString());
    }
}
