using UnityEngine;

/// <summary>
/// The detail panel of one fleet button in the queue column.
/// </summary>
public class BattlePanelUI : MonoBehaviour
{
    public void SetShowInfo()
    {
        gameObject.SetActive(true);
    }
}
