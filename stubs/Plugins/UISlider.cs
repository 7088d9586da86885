// Stand-in for the NGUI widget kit: UISlider, a progress bar with an extra segment for a bonus.
using UnityEngine;

public class UISlider : UIProgressBar
{
    /// <summary>The bonus segment shown after the value, kept so value plus bonus stays within 1.</summary>
    [SerializeField] float mAddValue;

    public void AddValue(float amount)
    {
        float room = 1f - value;
        mAddValue = amount < 0f ? 0f : (amount > room ? room : amount);
    }
}
