/// <summary>
/// The scene that the "Loading" scene goes on to.
/// </summary>
public class LoadingMgr : Singleton<LoadingMgr>
{
    public string NextScene = string.Empty;
}
