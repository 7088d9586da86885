using UnityEngine;

/// <summary>
/// The strategy (help) window; it shows the page of a help id.
/// </summary>
public class StrategyUI : MonoBehaviour
{
    public int HelpId;

    public void Init(int helpId)
    {
        HelpId = helpId;
    }
}
