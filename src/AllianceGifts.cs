using UnityEngine;

/// <summary>
/// The alliance gift window. Its clear button is live while any listed gift has expired.
/// </summary>
public class AllianceGifts : MonoBehaviour
{
    public static AllianceGifts Instance;

    public UIButton ClearBtn;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void SetClearBtnState(bool state)
    {
        ClearBtn.isEnabled = state;
    }
}
