using UnityEngine;

/// <summary>
/// The tip behind the alarm light when no attack is coming: in red that the city is quiet, or in
/// green that allies are on their way to help.
/// </summary>
public class DockRedLightTip : MonoBehaviour
{
    public const int QuietTextId = 2000301;
    public const int HelpTextId = 2000302;

    public UILabel TipLab;

    public void InitDockRedLightTip()
    {
        TipLab.text = ExlDataMgr.GetText(QuietTextId);
        TipLab.color = Color.red;
    }

    public void InitGreenLightTip()
    {
        TipLab.text = ExlDataMgr.GetText(HelpTextId);
        TipLab.color = Color.green;
    }
}
