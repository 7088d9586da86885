using UnityEngine;

/// <summary>
/// The wanted-pirate window: one slot a fleet (PirateFindItem, made from ItemPrefab under
/// ItemGrid) with the pirate it hunts; editing a slot opens the pirate picker for that fleet.
/// </summary>
public class PirateFindUI : MonoBehaviour
{
    public const int SlotCount = 4;

    public UIGrid ItemGrid;
    public GameObject ItemPrefab;
}
