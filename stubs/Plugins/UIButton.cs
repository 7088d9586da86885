// Stand-in for the NGUI widget kit: UIButton, a clickable button that swaps its sprite by state.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    /// <summary>The object whose sprite shows the state; this object when not set.</summary>
    public GameObject tweenTarget;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] bool mIsEnabled = true;
    [SerializeField] string mNormalSprite;
    [SerializeField] string mHoverSprite;
    [SerializeField] string mPressedSprite;
    [SerializeField] string mDisabledSprite;

    bool mPressed;

    /// <summary>A disabled button shows its disabled sprite and takes no click.</summary>
    public bool isEnabled
    {
        // This stub keeps its own enabled flag, whereas NGUI's button reports, and on set toggles,
        // whether its collider is enabled.
        get { return enabled && mIsEnabled; }
        set
        {
            mIsEnabled = value;
            mPressed = false;
            UpdateSprite();
        }
    }

    public string normalSprite
    {
        get { CaptureNormal(); return mNormalSprite; }
        set { mNormalSprite = value; UpdateSprite(); }
    }

    public string hoverSprite
    {
        // The hover sprite is only stored in this stub and is never shown, unlike NGUI, which
        // swaps to it while the pointer hovers over the button.
        get { return mHoverSprite; }
        set { mHoverSprite = value; }
    }

    public string pressedSprite
    {
        get { return mPressedSprite; }
        set { mPressedSprite = value; UpdateSprite(); }
    }

    public string disabledSprite
    {
        get { return mDisabledSprite; }
        set { mDisabledSprite = value; UpdateSprite(); }
    }

    UISprite sprite
    {
        get
        {
            GameObject go = tweenTarget != null ? tweenTarget : gameObject;
            return go.GetComponent<UISprite>();
        }
    }

    void Start()
    {
        CaptureNormal();
        UpdateSprite();
    }

    void OnPress(bool isPressed)
    {
        if (isEnabled)
        {
            mPressed = isPressed;
            UpdateSprite();
        }
    }

    void OnClick()
    {
        if (isEnabled)
        {
            EventDelegate.Execute(onClick);
        }
    }

    /// <summary>The sprite shown before any state change is the normal one.</summary>
    void CaptureNormal()
    {
        if (string.IsNullOrEmpty(mNormalSprite))
        {
            UISprite sp = sprite;
            if (sp != null)
            {
                mNormalSprite = sp.spriteName;
            }
        }
    }

    void UpdateSprite()
    {
        UISprite sp = sprite;
        if (sp == null)
        {
            return;
        }
        CaptureNormal();
        string name = mNormalSprite;
        if (!isEnabled)
        {
            if (!string.IsNullOrEmpty(mDisabledSprite))
            {
                name = mDisabledSprite;
            }
        }
        else if (mPressed && !string.IsNullOrEmpty(mPressedSprite))
        {
            name = mPressedSprite;
        }
        if (!string.IsNullOrEmpty(name))
        {
            sp.spriteName = name;
        }
    }
}
