using UnityEngine;

/// <summary>
/// The "Loading" scene's script: on its first frame it loads the scene that LoadingMgr names.
/// </summary>
public class LoadNextScene : MonoBehaviour
{
    void Update()
    {
        Application.LoadLevel(Singleton<LoadingMgr>.Instance.NextScene);
    }
}
