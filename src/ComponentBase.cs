using UnityEngine;

/// <summary>
/// Base of the scripts that gather components from their own children.
/// </summary>
public class ComponentBase : MonoBehaviour
{
    /// <summary>
    /// Every T on go and below it, inactive objects included.
    /// </summary>
    protected T[] GetComponentsInChild<T>(GameObject go) where T : Component
    {
        return go.GetComponentsInChildren<T>(true);
    }
}
