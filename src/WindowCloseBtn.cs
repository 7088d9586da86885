using UnityEngine;

/// <summary>
/// The close button of a window that WorldUIMain.OpenWindows opened and whose own script offers no
/// close: a click closes the window on top, as the window's own close would.
/// </summary>
public class WindowCloseBtn : MonoBehaviour
{
    void OnClick()
    {
        WorldUIMain.Instance.CloseWindows(gameObject);
    }
}
