// Stand-in for the NGUI widget kit: UIToggle, an on/off switch; toggles of one group act as radio buttons.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> active = new List<UIToggle>();

    /// <summary>Toggles with the same non-zero group: turning one on turns the others off, and a click
    /// does not turn the one that is on off.</summary>
    public int group;
    /// <summary>The state the toggle starts in.</summary>
    public bool startsActive;

    bool mIsActive;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted)
            {
                startsActive = value;
            }
            else if (group == 0 || value)
            {
                Set(value);
            }
        }
    }

    void OnEnable()
    {
        active.Add(this);
    }

    void OnDisable()
    {
        active.Remove(this);
    }

    void Start()
    {
        mStarted = true;
        mIsActive = !startsActive;
        Set(startsActive);
    }

    void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }

    /// <summary>Turns the toggle on or off (others of its group go off); before it starts, sets the state it
    /// starts in.</summary>
    public void Set(bool state)
    {
        if (!mStarted)
        {
            startsActive = state;
            return;
        }
        if (mIsActive == state)
        {
            return;
        }
        mIsActive = state;
        if (state && group != 0)
        {
            foreach (UIToggle other in active.ToArray())
            {
                if (other != null && other != this && other.group == group && other.mStarted)
                {
                    other.Set(false);
                }
            }
        }
    }
}
