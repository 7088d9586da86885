using UnityEngine;

/// <summary>
/// The close button of a pop-up that WorldUIMain.OpenUIWindow opened and whose own script offers no
/// close: a click closes the pop-up as CloseUIWindow does.
/// </summary>
public class UIWindowCloseBtn : MonoBehaviour
{
    void OnClick()
    {
        WorldUIMain.Instance.CloseUIWindow();
    }
}
