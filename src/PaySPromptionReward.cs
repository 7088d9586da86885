using UnityEngine;

/// <summary>
/// The button of the special pay promotion in the city's pay column; it hides while the player
/// is on the world map. The column (PayTable) lays itself out again when a button comes or goes.
/// </summary>
public class PaySPromptionReward : MonoBehaviour
{
    public static PaySPromptionReward Instance;

    public GameObject RewardBtn;
    public UITable PayTable;

    /// <summary>
    /// Set while a promotion runs; the button shows only then.
    /// </summary>
    public bool HasPromotion;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void SetBtnActive(bool active)
    {
        RewardBtn.SetActive(active && HasPromotion);
    }

    public void TableReset()
    {
        if (PayTable != null)
        {
            PayTable.Reposition();
        }
    }
}
