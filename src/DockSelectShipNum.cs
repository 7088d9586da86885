using UnityEngine;

/// <summary>
/// Picks how many ships of a type go into a formation slot; its two pages (choosing the type and
/// choosing the count) close together.
/// </summary>
public class DockSelectShipNum : MonoBehaviour
{
    public GameObject TypePanel;
    public GameObject NumPanel;

    public void CloseAllTwoPanel()
    {
        TypePanel.SetActive(false);
        NumPanel.SetActive(false);
    }
}
