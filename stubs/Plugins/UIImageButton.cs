// Stand-in for the NGUI widget kit: UIImageButton, a button made of one sprite with a name per state.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
    /// <summary>The sprite that shows the state; the one on this object when not set.</summary>
    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    [SerializeField] bool mIsEnabled = true;

    /// <summary>A disabled image button shows its disabled sprite and takes no click.</summary>
    public bool isEnabled
    {
        get { return enabled && mIsEnabled; }
        set
        {
            mIsEnabled = value;
            SetSprite(value ? normalSprite : disabledSprite);
        }
    }

    void Start()
    {
        SetSprite(isEnabled ? normalSprite : disabledSprite);
    }

    void OnPress(bool pressed)
    {
        if (isEnabled)
        {
            SetSprite(pressed ? pressedSprite : normalSprite);
        }
    }

    void SetSprite(string name)
    {
        UISprite sp = target != null ? target : GetComponent<UISprite>();
        if (sp != null && !string.IsNullOrEmpty(name))
        {
            sp.spriteName = name;
        }
    }
}
