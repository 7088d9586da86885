using UnityEngine;

/// <summary>
/// The window that breaks the power of the player down.
/// </summary>
public class PowerInfo : MonoBehaviour
{
    public void Init()
    {
        gameObject.SetActive(true);
    }
}
