using UnityEngine;

/// <summary>
/// The item the player last bought, used or claimed, and where its reward effect shows.
/// </summary>
public class UpdataItem
{
    public int ItemID;
    public GameObject ItemParent;
    public GameObject ItemPos;
    /// <summary>
    /// A treasure chest rebuilds the bag list instead of playing the effect.
    /// </summary>
    public bool TreasureChests;
}
