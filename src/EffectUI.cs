using UnityEngine;

/// <summary>
/// The block effect behind the loading screen: its tweens play again from the start.
/// </summary>
public class EffectUI : MonoBehaviour
{
    public void InitEffectUI()
    {
        foreach (UITweener tween in GetComponentsInChildren<UITweener>(true))
        {
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }
}
