using UnityEngine;

/// <summary>
/// A battle side's name plate: slides in with its tween, then the name appears one letter every
/// CharTime seconds.
/// </summary>
public class UITweenPosLabel : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel NumLabel;
    /// <summary>
    /// The plate behind the name; its sprite gives the side's colour.
    /// </summary>
    public UISprite BgSprite;
    public UISprite IconSprite;
    public TweenPosition Tween;
    public float CharTime = 0.02f;

    private string fullName = string.Empty;
    private int shown;
    private float delta;

    public void Begin(string name, string icon, int num, string spriteIcon)
    {
        fullName = name ?? string.Empty;
        shown = 0;
        delta = 0f;
        NameLabel.text = string.Empty;
        NumLabel.text = num.ToString();
        BgSprite.spriteName = icon;
        IconSprite.spriteName = spriteIcon;
        if (Tween != null)
        {
            Tween.ResetToBeginning();
            Tween.PlayForward();
        }
    }

    void Update()
    {
        if (shown >= fullName.Length)
        {
            return;
        }
        delta += Time.deltaTime;
        while (shown < fullName.Length && delta >= CharTime)
        {
            delta -= CharTime;
            shown++;
        }
        NameLabel.text = fullName.Substring(0, shown);
    }
}
