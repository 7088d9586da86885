// Stand-in for the NGUI widget kit: UIButtonActivate, a click turns a target object on or off.
using UnityEngine;

public class UIButtonActivate : MonoBehaviour
{
    public GameObject target;
    /// <summary>What the click sets the target to: true on, false off.</summary>
    public bool state = true;

    void OnClick()
    {
        if (target != null)
        {
            target.SetActive(state);
        }
    }
}
