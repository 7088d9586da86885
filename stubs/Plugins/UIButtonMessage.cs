// Stand-in for the NGUI widget kit: UIButtonMessage, sends a named message to a target when touched.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnPress,
    }

    /// <summary>The receiver; this object when not set.</summary>
    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;

    void OnClick()
    {
        if (trigger == Trigger.OnClick)
        {
            Send();
        }
    }

    void OnPress(bool isPressed)
    {
        if (isPressed && trigger == Trigger.OnPress)
        {
            Send();
        }
    }

    /// <summary>Calls <see cref="functionName"/> on the target, with this button's object as the argument.</summary>
    void Send()
    {
        if (string.IsNullOrEmpty(functionName))
        {
            return;
        }
        GameObject receiver = target != null ? target : gameObject;
        receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
