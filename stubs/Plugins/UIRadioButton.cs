// Stand-in for the NGUI widget kit: UIRadioButton, a checkable button; checking one unchecks its group.
using UnityEngine;

public class UIRadioButton : MonoBehaviour
{
    /// <summary>The object whose radio buttons form one group; this object's parent when not set.</summary>
    public Transform radioButtonRoot;
    public bool isChecked;
    /// <summary>The page shown while this button is checked and hidden while it is not; none when not set.</summary>
    public GameObject page;

    /// <summary>Checks or unchecks this button; checking unchecks the rest of its group, and turns on a
    /// toggle on the same button (its toggle group then turns the others off).</summary>
    public void Set(bool state)
    {
        isChecked = state;
        ShowPage();
        UIToggle toggle = GetComponent<UIToggle>();
        if (state && toggle != null)
        {
            toggle.value = true;
        }
        Transform root = radioButtonRoot != null ? radioButtonRoot : transform.parent;
        if (!state || root == null)
        {
            return;
        }
        foreach (UIRadioButton other in root.GetComponentsInChildren<UIRadioButton>(true))
        {
            if (other != this)
            {
                other.isChecked = false;
                other.ShowPage();
            }
        }
    }

    void ShowPage()
    {
        if (page != null)
        {
            page.SetActive(isChecked);
        }
    }

    void OnClick()
    {
        Set(true);
    }
}
