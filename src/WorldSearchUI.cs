using UnityEngine;

/// <summary>
/// The window for typing map coordinates: OK hands them, as the player reads them (view units), to
/// the caller's callback.
/// </summary>
public class WorldSearchUI : MonoBehaviour
{
    public delegate void WorldSearchDel(int x, int y);

    public UILabel TitleLab;
    public UIInput XInput;
    public UIInput YInput;

    public WorldSearchDel OnSearch;

    public void Init(WorldSearchDel onSearch, string title)
    {
        OnSearch = onSearch;
        TitleLab.text = title;
        XInput.value = string.Empty;
        YInput.value = string.Empty;
    }

    /// <summary>
    /// The OK button: nothing happens until both numbers are typed.
    /// </summary>
    public void ClickOK()
    {
        int x;
        int y;
        if (!int.TryParse(XInput.value, out x) || !int.TryParse(YInput.value, out y))
        {
            return;
        }
        OnSearch(x, y);
    }
}
