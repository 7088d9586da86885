using UnityEngine;

/// <summary>
/// The alliance tower window; it opens on one of its pages.
/// </summary>
public class AllianceTowerUI : MonoBehaviour
{
    public int Page;

    public void InitOpenPanel(int page)
    {
        Page = page;
    }
}
