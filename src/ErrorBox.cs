using UnityEngine;

/// <summary>
/// An error the player must acknowledge: a message box with OK.
/// </summary>
public class ErrorBox
{
    /// <summary>
    /// Shows text. closeLoading first takes the loading overlay away; with backToLogin, OK goes
    /// back to the login scene.
    /// </summary>
    public static void InitErrorBox(string text, bool backToLogin = false, bool closeLoading = false)
    {
        if (closeLoading)
        {
            LittleLoading.Close();
        }
        MessageCase.OnOK onOK = null;
        if (backToLogin)
        {
            onOK = obj => Application.LoadLevel("Login");
        }
        new MessageCase().ShowSingleBtn(text, null, onOK);
    }
}
