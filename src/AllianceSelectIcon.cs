using UnityEngine;

/// <summary>
/// The window for picking an alliance symbol; the icon clicked last is the choice.
/// </summary>
public class AllianceSelectIcon : MonoBehaviour
{
    public UITexture SelectedIcon;

    /// <summary>
    /// The symbol picked, empty before any pick.
    /// </summary>
    public string IconName = string.Empty;

    public void SetIconName(string iconName)
    {
        IconName = iconName;
        SelectedIcon.mainTexture = Resources.Load("Textures/AllianceIcon/" + iconName) as Texture;
    }
}
