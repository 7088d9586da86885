using UnityEngine;

/// <summary>
/// The amounts that fly up over the resource bar when the player collects resources; Init puts
/// them away until the next collection.
/// </summary>
public class GetResourceNumEffect : MonoBehaviour
{
    public static GetResourceNumEffect Instance;

    public GameObject[] NumEffects = new GameObject[0];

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

    /// <summary>
    /// One amount a slot (NumEffects in the same order): the positive ones fly up with their
    /// value on the slot's label, the others stay hidden.
    /// </summary>
    public void InitRes(long a, long b, long c, long d, long e, long f)
    {
        long[] nums = { a, b, c, d, e, f };
        for (int i = 0; i < NumEffects.Length && i < nums.Length; i++)
        {
            bool show = nums[i] > 0;
            NumEffects[i].SetActive(show);
            if (show)
            {
                UILabel label = NumEffects[i].GetComponentInChildren<UILabel>();
                if (label != null)
                {
                    label.text = "+" + GameCoinUtil.ToQianFenHaoString(nums[i]);
                }
            }
        }
    }

    public void Init()
    {
        foreach (GameObject effect in NumEffects)
        {
            effect.SetActive(false);
        }
    }
}
