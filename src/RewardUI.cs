using UnityEngine;

/// <summary>
/// The gift building's sign: a tap opens the pay screen, where the gifts are bought.
/// </summary>
public class RewardUI : MonoBehaviour
{
    public void GetReward()
    {
        WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Pay/PayUIS");
    }
}
