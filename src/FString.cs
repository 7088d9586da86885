/// <summary>
/// Text templates with numbered holes ({0}, {1}...), filled without failing: a hole with no
/// argument stays as it is, extra arguments are left out.
/// </summary>
public class FString
{
    public static string Format(string template, params object[] args)
    {
        if (template == null || args == null)
        {
            return template;
        }
        string result = template;
        for (int i = 0; i < args.Length; i++)
        {
            result = result.Replace("{" + i + "}", args[i] == null ? string.Empty : args[i].ToString());
        }
        return result;
    }
}
