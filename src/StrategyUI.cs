using UnityEngine;

/// <summary>
/// The strategy (help) window; it shows the page of a help id.
/// </summary>
public class StrategyUI : MonoBehaviour
{
    public int HelpId;
    public UILabel TextLab;

    public void Init(int helpId)
    {
        HelpId = helpId;
        TextLab.text = ExlField_StrategyId.GetStrategyText(helpId);
    }
}
