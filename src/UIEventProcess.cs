using System;
using UnityEngine;

/// <summary>
/// Put on a clickable object to hear its clicks from outside (a guide step waits for the player
/// to press what it points at): each click raises OnClickEvent with the object clicked.
/// </summary>
public class UIEventProcess : MonoBehaviour
{
    public event Action<object> OnClickEvent;

    private void OnClick()
    {
        if (OnClickEvent != null)
        {
            OnClickEvent(gameObject);
        }
    }
}
