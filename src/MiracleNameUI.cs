using UnityEngine;

/// <summary>
/// The honorary title window. It keeps the two read-only popups (title without holder, title with
/// holder) that a slot fills and shows, and the assign dialog the title-1 holder opens on a slot.
/// </summary>
public class MiracleNameUI : MonoBehaviour
{
    public static MiracleNameUI Single;

    public MiracleChangeInfo noPlayerInfo;
    public MiracleChangeInfo PlayerInfo;

    /// <summary>The assign dialog: title name and text, and the input for the holder's name.</summary>
    public GameObject ChangeNamePanel;
    public UILabel ChangeTitleName;
    public UILabel ChangeTitleInfo;
    public UIInput ChangeNameInput;

    private MiracleSingInfo changing;

    void Awake()
    {
        Single = this;
    }

    void OnDestroy()
    {
        if (Single == this) Single = null;
    }

    /// <summary>
    /// Opens the assign dialog for one slot, with the current holder's name (empty when nobody holds it).
    /// </summary>
    public void changerName(MiracleSingInfo info)
    {
        changing = info;
        if (ChangeTitleName != null) ChangeTitleName.text = info.titleName;
        if (ChangeTitleInfo != null) ChangeTitleInfo.text = info.titleInfo;
        if (ChangeNameInput != null) ChangeNameInput.value = info.playerName ?? string.Empty;
        if (ChangeNamePanel != null) ChangeNamePanel.SetActive(true);
    }
}
