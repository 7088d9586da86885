using UnityEngine;

/// <summary>
/// The greyed look that a beginner guide step puts over the city or over the UI, to point at what
/// stays in colour: each is an overlay switched on and off.
/// </summary>
public class ScreenEffectCtrl : MonoBehaviour
{
    public static ScreenEffectCtrl Instance;

    public GameObject CityGrayscale;
    public GameObject UIGrayscale;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public bool CityGrayscalecActive
    {
        get { return CityGrayscale.activeSelf; }
        set { CityGrayscale.SetActive(value); }
    }

    public bool UIGrayscalecActive
    {
        get { return UIGrayscale.activeSelf; }
        set { UIGrayscale.SetActive(value); }
    }
}
