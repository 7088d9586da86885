using UnityEngine;

/// <summary>
/// A named part of a building's graphic (a resource pile, a light) that can be shown or hidden.
/// </summary>
public class ResourceItem : MonoBehaviour
{
    public bool Active
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }
}
