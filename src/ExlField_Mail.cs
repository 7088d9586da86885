/// <summary>
/// Column numbers of the mail kind table (Resources/Data/Mail.txt) and its lookups: one row a
/// mail kind (branch_type, Mail_Type), with the translation keys of its kind's name, its title
/// and its text (formats with {0}, {1}, ...), the sender icon it shows and the background of its
/// report (InfoImage, under Textures/MailInfoImage).
/// </summary>
public class ExlField_Mail
{
    private static int TypeName;
    private static int Title;
    private static int Text;
    private static int Icon;
    private static int InfoImage;

    static ExlField_Mail()
    {
        ExlData data = ExlDataMgr.GetDataByName("Mail");
        if (data != null)
        {
            data.GetFieldByName("TypeName", out TypeName);
            data.GetFieldByName("Title", out Title);
            data.GetFieldByName("Text", out Text);
            data.GetFieldByName("Icon", out Icon);
            data.GetFieldByName("InfoImage", out InfoImage);
        }
    }

    private static string Value(int type, int column, bool translate)
    {
        ExlData data = ExlDataMgr.GetDataByName("Mail");
        ExlRow row = data == null ? null : data.GetRowById(type);
        if (row == null)
        {
            return translate ? "[" + type + "]" : string.Empty;
        }
        string value = row.GetRowField(column).ToString();
        return translate ? ExlDataMgr.GetTranslation(value) : value;
    }

    /// <summary>
    /// The translated name of a mail kind; an unknown kind gives it in brackets.
    /// </summary>
    public static string GetMailTypeName(int type)
    {
        return Value(type, TypeName, true);
    }

    /// <summary>
    /// The translated title of a mail kind; an unknown kind gives it in brackets.
    /// </summary>
    public static string GetMailTitle(int type)
    {
        return Value(type, Title, true);
    }

    /// <summary>
    /// The translated text format of a mail kind; an unknown kind gives it in brackets.
    /// </summary>
    public static string GetMailText(int type)
    {
        return Value(type, Text, true);
    }

    /// <summary>
    /// The sender icon path of a mail kind; empty for an unknown kind.
    /// </summary>
    public static string GetMailIcon(int type)
    {
        return Value(type, Icon, false);
    }

    /// <summary>
    /// The report background name of a mail kind; empty for an unknown kind.
    /// </summary>
    public static string GetMailInfoImage(int type)
    {
        return Value(type, InfoImage, false);
    }
}
