using UnityEngine;

/// <summary>
/// The update screen: downloads what the version check asks for, then lets the login go on. The
/// build carries its data and resources, so there is nothing to download.
/// </summary>
public class Loadddd : MonoBehaviour
{
    public static Loadddd Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void CheckIfMoveStreamingAsset()
    {
        InitEnterGame();
    }

    public void InitEnterGame()
    {
        if (Singleton<Game>.Instance.CheckVersionOverEvent != null)
        {
            Singleton<Game>.Instance.CheckVersionOverEvent();
        }
    }
}
