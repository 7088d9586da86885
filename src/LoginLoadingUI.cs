using UnityEngine;

/// <summary>
/// The loading bar after login: goes to the Loading scene, which opens LoadingMgr.NextScene.
/// </summary>
public class LoginLoadingUI : MonoBehaviour
{
    public void Init()
    {
        Application.LoadLevel("Loading");
    }
}
