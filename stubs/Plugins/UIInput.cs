// Stand-in for the NGUI widget kit: UIInput, a text field; typing changes its value, Enter submits it.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    /// <summary>The label that shows the text.</summary>
    public UILabel label;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] string mValue = "";

    /// <summary>The text; setting a different one shows it on the label and runs onChange.</summary>
    public string value
    {
        get { return mValue; }
        set
        {
            if (value == null)
            {
                value = "";
            }
            if (mValue == value)
            {
                return;
            }
            mValue = value;
            if (label != null)
            {
                label.text = value;
            }
            EventDelegate.Execute(onChange);
        }
    }

    /// <summary>What pressing Enter does: runs onSubmit.</summary>
    public void Submit()
    {
        EventDelegate.Execute(onSubmit);
    }
}
