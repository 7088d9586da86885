using UnityEngine;

/// <summary>
/// The common "more info" window: a title over a block of explanatory text.
/// Opened from anywhere by OpenCommonMoreInfoUI.
/// </summary>
public class CommonMoreInfoUI : MonoBehaviour
{
    public const string PrefabPath = "Prefabs/CommonPrefab/CommonMoreInfoUI";

    public UILabel TitleLab;
    public UILabel ContentLab;

    /// <summary>
    /// Opens the window as a UI window and shows the text under the title; null-safe when the
    /// window cannot be opened.
    /// </summary>
    public static void OpenCommonMoreInfoUI(string content, string title)
    {
        GameObject go = WorldUIMain.Instance.OpenUIWindow(PrefabPath);
        if (go == null) return;
        CommonMoreInfoUI ui = go.GetComponent<CommonMoreInfoUI>();
        if (ui != null) ui.Init(content, title);
    }

    private void Init(string content, string title)
    {
        if (TitleLab != null) TitleLab.text = title;
        if (ContentLab != null) ContentLab.text = content;
    }

    /// <summary>
    /// The close button: the window closes as every window opened by OpenUIWindow does.
    /// </summary>
    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseUIWindow();
    }
}
