// Stand-in for the NGUI widget kit: UICamera, the camera component that delivers touches to objects.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>What a touch on <paramref name="go"/> gives it: OnPress(true), OnPress(false) and OnClick by
    /// SendMessage. False (and nothing sent) when the object is missing, inactive or a disabled button.</summary>
    public static bool Click(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
        {
            return false;
        }
        UIButton button = go.GetComponent<UIButton>();
        if (button != null && !button.isEnabled)
        {
            return false;
        }
        // A touch reaches only an object whose collider is on.
        Collider collider = go.GetComponent<Collider>();
        if (collider != null && !collider.enabled)
        {
            return false;
        }
        UIImageButton imageButton = go.GetComponent<UIImageButton>();
        if (imageButton != null && !imageButton.isEnabled)
        {
            return false;
        }
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        return true;
    }
}
