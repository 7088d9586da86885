using UnityEngine;

/// <summary>
/// The "Loading" scene's script: loads the scene that LoadingMgr names once the role's data from
/// the server is in (the city reads it as it starts).
/// </summary>
public class LoadNextScene : MonoBehaviour
{
    void Update()
    {
        if (Singleton<Game>.Instance.ClientRoleInfo != null)
        {
            Application.LoadLevel(Singleton<LoadingMgr>.Instance.NextScene);
        }
    }
}
