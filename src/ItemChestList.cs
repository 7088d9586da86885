using UnityEngine;

/// <summary>
/// One reward item on the battle result: icon, name and count, flying in after the rows before
/// it.
/// </summary>
public class ItemChestList : MonoBehaviour
{
    public UITexture ItemIcon;
    public UILabel ItemName;
    public UILabel ItemCount;
    /// <summary>
    /// The tweens that bring the row in.
    /// </summary>
    public UITweener[] Tweens;
    /// <summary>
    /// Seconds between the start of one row's tweens and the next row's.
    /// </summary>
    public float Interval = 0.15f;

    /// <summary>
    /// Shows the item and brings the row up. A resource pack carries its amount in the name and
    /// counts 1; anything else shows countPrefix and the amount ("x5").
    /// </summary>
    public void InitLevelUpRewardUIList(int itemId, int num, string countPrefix)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        ItemIcon.mainTexture = GameAssetCache.LoadTexture(ExlField_Item.GetItemRes(itemId), false, true, true);
        if (ExlField_Item.GetItemTypeState(itemId))
        {
            ItemName.text = ExlField_Item.GetItemName(itemId, num);
            ItemCount.text = countPrefix + 1;
        }
        else
        {
            ItemName.text = ExlField_Item.GetItemName(itemId, 0);
            ItemCount.text = countPrefix + num;
        }
    }

    /// <summary>
    /// Plays the row's tweens from the start, delayed by its place in the list (0 first).
    /// </summary>
    public void PlayTween(int index)
    {
        if (Tweens == null)
        {
            return;
        }
        for (int i = 0; i < Tweens.Length; i++)
        {
            Tweens[i].delay = index * Interval;
            Tweens[i].ResetToBeginning();
            Tweens[i].PlayForward();
        }
    }
}
