using UnityEngine;

/// <summary>
/// The window for picking an alliance symbol: one AllianceSelectIconSingle row a symbol; the icon
/// clicked last is the choice.
/// </summary>
public class AllianceSelectIcon : MonoBehaviour
{
    public UITexture SelectedIcon;

    /// <summary>
    /// The symbols to pick from, the grid that holds their rows, and the row prefab.
    /// </summary>
    public string[] Symbols;
    public UIGrid IconGrid;
    public GameObject IconPrefab;

    /// <summary>
    /// The symbol picked, empty before any pick.
    /// </summary>
    public string IconName = string.Empty;

    /// <summary>
    /// The window that opened the picker; OK sends it AcceptIcon with the symbol picked.
    /// </summary>
    public GameObject Opener;

    /// <summary>
    /// What the pick is for: 0 a new alliance, 1 changing the player's alliance's symbol.
    /// </summary>
    public int Mode;

    void Start()
    {
        foreach (string symbol in Symbols)
        {
            NGUITools.AddChild(IconGrid.gameObject, IconPrefab).GetComponent<AllianceSelectIconSingle>().InitSingleIcon(gameObject, symbol);
        }
        IconGrid.Reposition();
    }

    public void InitAIcon(GameObject opener, int mode)
    {
        Opener = opener;
        Mode = mode;
    }

    public void SetIconName(string iconName)
    {
        IconName = iconName;
        SelectedIcon.mainTexture = Resources.Load("Textures/AllianceIcon/" + iconName) as Texture;
    }

    /// <summary>
    /// The OK button: hands the symbol picked to the window that opened the picker. No request
    /// changes the symbol of an alliance, so in mode 1 it only closes the picker.
    /// </summary>
    public void ClickOK()
    {
        if (Mode == 1)
        {
            WorldUIMain.Instance.CloseWindows(gameObject);
        }
        else if (Opener != null && IconName != string.Empty)
        {
            Opener.SendMessage("AcceptIcon", IconName, SendMessageOptions.DontRequireReceiver);
        }
    }
}
