using UnityEngine;

/// <summary>
/// The amounts that fly up over the resource bar when the player collects resources; Init puts
/// them away until the next collection.
/// </summary>
public class GetResourceNumEffect : MonoBehaviour
{
    public static GetResourceNumEffect Instance;

    public GameObject[] NumEffects = new GameObject[0];

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void Init()
    {
        foreach (GameObject effect in NumEffects)
        {
            effect.SetActive(false);
        }
    }
}
