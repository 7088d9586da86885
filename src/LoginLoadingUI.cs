using UnityEngine;

/// <summary>
/// The loading bar after login: goes to the Loading scene, which opens LoadingMgr.NextScene, the
/// city (so the game is in the city scene, as after a battle's return).
/// </summary>
public class LoginLoadingUI : MonoBehaviour
{
    public void Init()
    {
        Application.LoadLevel("Loading");
        Singleton<Game>.Instance.IsCityScene = true;
    }
}
