// Stand-in for the NGUI widget kit: UIProgressBar, a bar filled to a value between 0 and 1.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] float mValue = 1f;

    /// <summary>The bar whose onChange runs; a change that it makes to another bar runs none.</summary>
    static UIProgressBar current;

    /// <summary>Runs onChange once as the bar starts, so that its listeners show the first value.</summary>
    void Start()
    {
        Notify();
    }

    /// <summary>The fill, kept within 0..1; a change runs onChange.</summary>
    public float value
    {
        get { return mValue; }
        set
        {
            float v = value < 0f ? 0f : (value > 1f ? 1f : value);
            if (mValue == v)
            {
                return;
            }
            mValue = v;
            Notify();
        }
    }

    void Notify()
    {
        if (current != null)
        {
            return;
        }
        current = this;
        try
        {
            EventDelegate.Execute(onChange);
        }
        finally
        {
            current = null;
        }
    }
}
