using UnityEngine;

/// <summary>
/// Sits on a message box (MessageCase's prefab) so that a beginner guide step can find an open
/// box and close it as its Cancel button would, without calling back.
/// </summary>
public class MessageBoxMgr : MonoBehaviour
{
    public void OnClickCancel2()
    {
        Destroy(gameObject);
    }
}
