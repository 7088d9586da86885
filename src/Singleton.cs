/// <summary>
/// One shared instance of T, made on first use.
/// </summary>
public class Singleton<T> where T : new()
{
    protected static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
